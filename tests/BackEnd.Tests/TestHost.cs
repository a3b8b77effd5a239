using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using Xunit;

// The tests share process-wide settings (registry INSTALLPATH, XDLO_STORE, the client library's config): one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace System.Runtime.CompilerServices
{
    // Known to the compiler by its name; .NET Framework 4.8 does not define it.
    [AttributeUsage(AttributeTargets.Method)]
    sealed class ModuleInitializerAttribute : Attribute { }
}

namespace BackEnd.Tests
{
    // Helpers shared by the tests.
    static class TestHost
    {
        // Runs before any test code. The machine-wide stores the code reads (Mono's registry, the
        // XDLO data-link store, the format engine's catalogue) are ones of this run, so no test
        // finds what an earlier run or another machine setup left there: each sets up what it needs.
        [ModuleInitializer]
        internal static void Init()
        {
            string strRun = Path.Combine(Path.GetTempPath(), "backend-tests-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(strRun);
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(strRun, "registry"));
            Environment.SetEnvironmentVariable("XDLO_STORE", Path.Combine(strRun, "xdlo.xml"));
            Environment.SetEnvironmentVariable("FMTAPI_STORE", Path.Combine(strRun, "catalog.xml"));
            AppDomain.CurrentDomain.DomainUnload += (s, e) => { try { Directory.Delete(strRun, true); } catch (IOException) { } };

            // As the service programs do first in Main: Mono's System.Web does not replace the
            // configuration system later (the services' ApplicationSettings would come back null).
            CorsEnabledService.CorsEnabledServiceHost.KeepConfigurationSystem();

            // Mono's HTTP listener closes a kept-alive connection after 15 s without a request (its
            // replies say Keep-Alive: timeout=15); a request sent on it at that instant fails, and
            // can leave the endpoint it was for answering no more. The tests' clients close theirs first.
            ServicePointManager.MaxServicePointIdleTime = 10000;
        }

        public static int FreePort()
        {
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            int port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }
    }
}
