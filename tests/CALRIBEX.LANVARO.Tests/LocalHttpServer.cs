/*
 * Serves fixed bytes over HTTP on a free loopback port, so tests can point download and lookup
 * code at a local address.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace CALRIBEX.LANVARO.Tests
{
    /// <summary>
    /// An HTTP listener on 127.0.0.1 that answers every request with the same content.
    /// </summary>
    public sealed class LocalHttpServer : IDisposable
    {
        private readonly HttpListener _listener = new HttpListener();

        public LocalHttpServer(byte[] content, string contentType)
        {
            // Port 0 lets the system pick a free port. The socket is stopped right away so the
            // HttpListener can take that port under the built address.
            var socket = new TcpListener(IPAddress.Loopback, 0);
            socket.Start();
            Address = "http://127.0.0.1:" + ((IPEndPoint)socket.LocalEndpoint).Port + "/";
            socket.Stop();
            _listener.Prefixes.Add(Address);
            _listener.Start();
            // Serves each request in the background until Dispose closes the listener. It never
            // looks at the request path or method.
            Task.Run(async () =>
            {
                while (_listener.IsListening)
                {
                    var context = await _listener.GetContextAsync();
                    context.Response.ContentType = contentType;
                    await context.Response.OutputStream.WriteAsync(content, 0, content.Length);
                    context.Response.Close();
                }
            });
        }

        public string Address { get; private set; }

        public void Dispose()
        {
            _listener.Close();
        }
    }
}
