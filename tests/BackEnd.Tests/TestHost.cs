using System.Net;
using System.Net.Sockets;
using Xunit;

// The tests share process-wide settings (registry INSTALLPATH, XDLO_STORE, the client library's config): one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BackEnd.Tests
{
    // Helpers shared by the tests.
    static class TestHost
    {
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
