// Stand-in for the Flickr and rssweather.com feed servers (not to be reached here): an HTTP
// proxy on 127.0.0.1 that answers "GET http://HOST/path" with the file HOST.xml of a feed
// folder, and 404 for any other host. Arguments: [port [folder]], by default 8081 and stubs/feeds.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace FeedServer
{
    public static class FeedServer
    {
        static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8081;
            string folder = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../feeds");
            Start(port, folder);
            Console.WriteLine("Feed proxy on http://127.0.0.1:" + port + " serving " + Path.GetFullPath(folder));
            Thread.Sleep(Timeout.Infinite);
        }

        public static void Start(int port, string folder)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Thread accepting = new Thread(delegate ()
            {
                while (true)
                {
                    using (TcpClient client = listener.AcceptTcpClient())
                        Answer(client.GetStream(), folder);
                }
            });
            accepting.IsBackground = true;
            accepting.Start();
        }

        private static void Answer(NetworkStream stream, string folder)
        {
            StreamReader reader = new StreamReader(stream, Encoding.ASCII);
            string[] request = (reader.ReadLine() ?? "").Split(' ');
            while (!string.IsNullOrEmpty(reader.ReadLine()))
            {
            }
            Uri url;
            // Only the host picks the file, so every path and query on one host gets the same
            // feed, unlike the real feed servers, which answer each path with its own content.
            string file = request.Length > 1 && Uri.TryCreate(request[1], UriKind.Absolute, out url) ? Path.Combine(folder, url.Host + ".xml") : null;
            bool found = file != null && File.Exists(file);
            byte[] body = found ? File.ReadAllBytes(file) : Encoding.ASCII.GetBytes("not found");
            string status = found ? "200 OK" : "404 Not Found";
            Console.WriteLine(request[0] + " " + (request.Length > 1 ? request[1] : "") + " " + status);
            byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: application/rss+xml\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
            stream.Write(head, 0, head.Length);
            stream.Write(body, 0, body.Length);
        }
    }
}
