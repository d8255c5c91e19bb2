// Stand-in for the game's time server, which CommonWWW posts to at /getTime: a small HTTP server on
// 127.0.0.1 that answers {"resultCode":200,"nowTimestamp":<now in Unix seconds>}.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Stubs {

    public sealed class TimeServer : IDisposable {
        readonly TcpListener listener;

        /// <summary>Listens on the port, or on a free one when it is 0.</summary>
        public TimeServer(int port = 0) {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public string Url { get { return "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port; } }

        void Serve() {
            try {
                while (true) {
                    TcpClient client = listener.AcceptTcpClient();
                    ThreadPool.QueueUserWorkItem(_ => Answer(client));
                }
            } catch (SocketException) {
                // Stopped.
            } catch (ObjectDisposedException) {
            }
        }

        static void Answer(TcpClient client) {
            using (client) {
                try {
                    NetworkStream stream = client.GetStream();
                    StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                    string requestLine = reader.ReadLine() ?? string.Empty;
                    int length = 0;
                    string header;
                    while (!string.IsNullOrEmpty(header = reader.ReadLine())) {
                        if (header.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase)) {
                            length = int.Parse(header.Substring(15).Trim());
                        }
                    }
                    reader.ReadBlock(new char[length], 0, length);
                    string[] parts = requestLine.Split(' ');
                    bool known = parts.Length > 1 && parts[1] == "/getTime";
                    long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
                    string body = known ? "{\"resultCode\":200,\"nowTimestamp\":" + now + "}" : "Not Found";
                    string head = (known ? "HTTP/1.1 200 OK" : "HTTP/1.1 404 Not Found")
                        + "\r\nContent-Type: " + (known ? "application/json" : "text/plain")
                        + "\r\nContent-Length: " + Encoding.UTF8.GetByteCount(body) + "\r\nConnection: close\r\n\r\n";
                    byte[] bytes = Encoding.UTF8.GetBytes(head + body);
                    stream.Write(bytes, 0, bytes.Length);
                } catch (IOException) {
                }
            }
        }

        public void Dispose() { listener.Stop(); }
    }
}
