using System.Net;
using System.Net.Sockets;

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
