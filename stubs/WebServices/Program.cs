// Web stand-in: stands in for the web servers MyDuneMusic asks (Last.fm, AcoustID, MusicBrainz ws/2,
// Discogs, htbackdrops, the pictures they name, the update notice) and for the Dune player's remote
// control. The program reaches it as its http proxy (http_proxy=http://127.0.0.1:<port>/), so each
// request is an absolute-URI GET; it listens on 127.0.0.1 only, and answers from Catalogue.xml.
// Usage: WebServices.exe [--port 8089] [--dune-log FILE] [--dune-port 80]
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Xml.Linq;

namespace WebServices
{
    static class Program
    {
        public static XElement Catalogue;
        static string DuneLog = "dune-commands.log";
        static readonly object DuneLock = new object();

        static void Main(string[] args)
        {
            int port = 8089, dunePort = 80;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                if (args[i] == "--port") port = int.Parse(args[i + 1]);
                if (args[i] == "--dune-log") DuneLog = args[i + 1];
                if (args[i] == "--dune-port") dunePort = int.Parse(args[i + 1]);
            }
            Catalogue = XElement.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Catalogue.xml"));
            Fingerprint.Load(Catalogue);

            // The Dune player's own port on 127.0.0.1 too: Mono never sends requests for a loopback
            // address (DuneIp 127.0.0.1) through the proxy.
            try
            {
                Listen(dunePort);
            }
            catch (SocketException e)
            {
                Console.Error.WriteLine("Dune remote control not served on port " + dunePort + ": " + e.Message);
            }
            Listen(port);
            Console.WriteLine("Listening on http://127.0.0.1:" + port + "/");
        }

        // A TcpListener rather than HttpListener: Mono's HttpListener only takes requests for other
        // hosts (the proxy's absolute URIs) on a wildcard prefix, which listens on every interface.
        static void Listen(int port)
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            new Thread(() =>
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    ThreadPool.QueueUserWorkItem(_ => Serve(client));
                }
            }).Start();
        }

        // One request per connection: the request line and headers are read, the answer is written
        // and the connection closed.
        static void Serve(TcpClient client)
        {
            using (client)
            using (NetworkStream stream = client.GetStream())
            {
                StreamReader reader = new StreamReader(stream, Encoding.ASCII);
                string[] request = (reader.ReadLine() ?? "").Split(' ');
                while (!string.IsNullOrEmpty(reader.ReadLine())) { }
                string type = "text/xml; charset=utf-8";
                byte[] body = null;
                try
                {
                    if (request[0] == "GET" && request.Length > 1)
                    {
                        string target = request[1];
                        string query = target.IndexOf('?') < 0 ? "" : target.Substring(target.IndexOf('?') + 1);
                        body = Route(new Uri(new Uri("http://127.0.0.1/"), target), query, ref type);
                    }
                }
                catch (Exception e)
                {
                    Console.Error.WriteLine(e);
                }
                string head = body == null ? "HTTP/1.1 404 Not Found\r\n" : "HTTP/1.1 200 OK\r\nContent-Type: " + type + "\r\n";
                body = body ?? Encoding.ASCII.GetBytes("Not found");
                // Mono's client reads Proxy-Connection for requests it sent through a proxy: without
                // it, it sends the next request on this closed connection and fails to read it.
                byte[] header = Encoding.ASCII.GetBytes(head + "Content-Length: " + body.Length + "\r\nConnection: close\r\nProxy-Connection: close\r\n\r\n");
                stream.Write(header, 0, header.Length);
                stream.Write(body, 0, body.Length);
            }
        }

        /// <summary>
        /// The answer's body, or null for a 404.
        /// </summary>
        static byte[] Route(Uri url, string query, ref string type)
        {
            Dictionary<string, string> q = new Dictionary<string, string>();
            foreach (string pair in query.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] kv = pair.Split(new[] { '=' }, 2);
                q[kv[0]] = kv.Length > 1 ? Uri.UnescapeDataString(kv[1].Replace('+', ' ')) : "";
            }
            string path = url.AbsolutePath;

            // The Dune player's remote control, whatever its address or port.
            if (path == "/cgi-bin/do")
            {
                lock (DuneLock) File.AppendAllText(DuneLog, query + "\n");
                return Xml(new XElement("command_result", new XElement("param", new XAttribute("name", "command_status"), new XAttribute("value", "ok"))));
            }
            switch (url.Host)
            {
                case "ws.audioscrobbler.com":
                    return path == "/2.0/" ? Xml(Handlers.LastFm(q)) : null;
                case "api.acoustid.org":
                    return path == "/v2/lookup" ? Xml(Handlers.AcoustId(q)) : null;
                case "musicbrainz.org":
                    return path.StartsWith("/ws/2/") ? Xml(Handlers.MusicBrainz(path.Substring(6), q)) : null;
                case "api.discogs.com":
                    type = "application/json";
                    return path == "/database/search" ? Utf8(Handlers.Discogs(q)) : null;
                case "htbackdrops.org":
                    return Htbackdrops(path, q, ref type);
                case "updates.example":
                    type = "text/plain; charset=utf-8";
                    if (path.EndsWith("/MyDuneMusic_Install/InfoLastVersion.txt")) return Utf8((string)Catalogue.Attribute("update"));
                    if (path.EndsWith("/MyDuneMusic_Install/IsFree.txt")) return Utf8((string)Catalogue.Attribute("free"));
                    return null;
                case "images.example":
                    // http://images.example/<width>x<height>/<picture>.jpg
                    string[] parts = path.Split('/');
                    if (parts.Length != 3 || !parts[2].EndsWith(".jpg") || !Handlers.Pictures().Contains(parts[2].Substring(0, parts[2].Length - 4))) return null;
                    string[] size = parts[1].Split('x');
                    type = "image/jpeg";
                    return Jpeg(int.Parse(size[0]), int.Parse(size[1]));
            }
            return null;
        }

        // htbackdrops: /api/<key>/searchXML?keywords=... and /api/<key>/download/<id>/fullsize
        static byte[] Htbackdrops(string path, Dictionary<string, string> q, ref string type)
        {
            string[] parts = path.Split('/');
            if (parts.Length == 4 && parts[1] == "api" && parts[3] == "searchXML")
            {
                return Xml(Handlers.Backdrops(q));
            }
            if (parts.Length == 6 && parts[1] == "api" && parts[3] == "download" && parts[5] == "fullsize" && Handlers.Wallpapers().Contains(parts[4]))
            {
                type = "image/jpeg";
                return Jpeg(1920, 1080);
            }
            return null;
        }

        /// <summary>
        /// A blank JPEG picture of the given size.
        /// </summary>
        static byte[] Jpeg(int width, int height)
        {
            using (Bitmap picture = new Bitmap(width, height))
            using (MemoryStream ms = new MemoryStream())
            {
                using (Graphics g = Graphics.FromImage(picture)) g.Clear(Color.SlateGray);
                picture.Save(ms, ImageFormat.Jpeg);
                return ms.ToArray();
            }
        }

        static byte[] Xml(XElement root)
        {
            return root == null ? null : Utf8("<?xml version=\"1.0\" encoding=\"utf-8\"?>\n" + root);
        }

        static byte[] Utf8(string text)
        {
            return text == null ? null : new UTF8Encoding(false).GetBytes(text);
        }
    }
}
