// Stand-in for the vendor's web server that the version check of ProjectSymbolsSplash
// (clsVersion.CheckVersion) reaches, written from that caller: it accepts the check's TCP connection
// and answers GET /scripts/PMSoftwareDate.php?code=250 with "code,product,date", the published date
// being the third field. It listens on 127.0.0.1 only; hosts.sh points the check's host names here.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace VersionServer
{
    public sealed class Server : IDisposable
    {
        /// <summary>The published date of ProjectSymbols for AutoCAD (code 250), as M/d/yyyy text.</summary>
        public string Date;
        readonly TcpListener listener;
        readonly Thread thread;

        public Server(string date, int port = 80)
        {
            Date = date;
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            thread = new Thread(Serve) { IsBackground = true };
            thread.Start();
        }

        void Serve()
        {
            while (true)
            {
                TcpClient client;
                try { client = listener.AcceptTcpClient(); }
                catch (SocketException) { return; }
                catch (ObjectDisposedException) { return; }
                try
                {
                    using (client)
                    {
                        client.ReceiveTimeout = 5000;
                        var stream = client.GetStream();
                        var reader = new StreamReader(stream, Encoding.ASCII);
                        // The check's first connection only tests that the server can be reached.
                        var request = reader.ReadLine();
                        if (request == null) continue;
                        for (var header = reader.ReadLine(); !string.IsNullOrEmpty(header); header = reader.ReadLine()) { }
                        var parts = request.Split(' ');
                        string status = "404 Not Found", body = "";
                        if (parts.Length > 1 && parts[0] == "GET" && parts[1].StartsWith("/scripts/PMSoftwareDate.php?code=250", StringComparison.OrdinalIgnoreCase))
                        {
                            status = "200 OK";
                            body = "250,ProjectSymbols for AutoCAD," + Date;
                        }
                        var bytes = Encoding.ASCII.GetBytes(body);
                        var head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: text/plain\r\nConnection: close\r\n\r\n");
                        // The body ends where the connection closes, as a script's output does; the check never
                        // closes its response, and the client frees its connection at that end.
                        stream.Write(head, 0, head.Length);
                        stream.Write(bytes, 0, bytes.Length);
                    }
                }
                catch (IOException) { }
            }
        }

        public void Dispose()
        {
            listener.Stop();
            thread.Join(5000);
        }

        /// <summary>VersionServer.exe date [port]: serves until Enter or the end of input.</summary>
        public static int Main(string[] args)
        {
            if (args.Length < 1) { Console.Error.WriteLine("usage: mono VersionServer.exe M/d/yyyy [port]"); return 2; }
            using (new Server(args[0], args.Length > 1 ? int.Parse(args[1]) : 80))
            {
                Console.WriteLine("Serving the published date " + args[0] + " on 127.0.0.1; press Enter to stop.");
                Console.ReadLine();
            }
            return 0;
        }
    }
}
