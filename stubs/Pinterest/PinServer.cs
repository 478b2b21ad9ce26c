// Stand-in for Pinterest's pin search, on 127.0.0.1 only. It keeps the pins of a small data file
// (a description and a blank placeholder picture each), answers /search/pins/?q=WORDS with a page
// holding an <img src=...> for each pin whose description contains every word of the query (case
// does not matter), and serves the pictures from the data file's pictures/ folder.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace Pinterest
{
    public sealed class PinServer : IDisposable
    {
        readonly HttpListener listener = new HttpListener();
        readonly List<string[]> pins;
        readonly string pictures;

        /// <summary>Serves the pins of dataFile (by default pins/pins.txt beside this program) on a free port.</summary>
        public PinServer(string dataFile = null)
        {
            dataFile = dataFile ?? Path.Combine(AppContext.BaseDirectory, "pins", "pins.txt");
            pictures = Path.Combine(Path.GetDirectoryName(dataFile), "pictures");
            pins = File.ReadAllLines(dataFile).Where(l => !l.StartsWith("#") && l.Contains('|'))
                .Select(l => l.Split('|').Select(p => p.Trim()).ToArray()).ToList();
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            listener.Prefixes.Add(Url + "/");
            listener.Start();
            Task.Run(Serve);
        }

        public string Url { get; }

        async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await listener.GetContextAsync(); }
                catch (Exception) { return; }
                Answer(context);
            }
        }

        void Answer(HttpListenerContext context)
        {
            var path = context.Request.Url.AbsolutePath;
            var file = Path.Combine(pictures, Path.GetFileName(path));
            byte[] body = new byte[0];
            if (path == "/search/pins/")
            {
                var words = (context.Request.QueryString["q"] ?? "").Split(' ', StringSplitOptions.RemoveEmptyEntries);
                var found = pins.Where(p => words.All(w => p[0].Contains(w, StringComparison.OrdinalIgnoreCase)));
                var page = "<html><body>" + string.Concat(found.Select(p =>
                    "<div class=\"pin\"><img src=\"" + Url + "/pictures/" + p[1] + "\" alt=\"" + WebUtility.HtmlEncode(p[0]) + "\"></div>")) + "</body></html>";
                body = Encoding.UTF8.GetBytes(page);
                context.Response.ContentType = "text/html; charset=utf-8";
            }
            else if (path.StartsWith("/pictures/") && File.Exists(file))
            {
                body = File.ReadAllBytes(file);
                context.Response.ContentType = "image/png";
            }
            else context.Response.StatusCode = 404;
            context.Response.OutputStream.Write(body, 0, body.Length);
            context.Response.Close();
        }

        public void Dispose() => listener.Close();
    }
}
