// Stand-in for the cloud content service the program talks to (master manifest, manifests, signing
// keys, payload files, update summary, RMA and tracking upload endpoints), which cannot be had here.
// It listens on loopback only (http://127.0.0.1:PORT/, the port of the settings' URLs), answers a GET
// with the file of that path under its folder (404 when there is none) and records every request and
// every POSTed body. Nothing in the program starts it: tests start it; for a try, start it from the
// csharp shell (csharp -r:meldanix.exe) with a folder of files to serve.
// The file "geolocation" beside this one is an answer of the geolocation service, served at /geolocation:
// an XML document naming the country "CA", encrypted as Geolocation reads it (TripleDES with its key and
// IV), padded with free text and whitespace so that every byte of the ciphertext is 7-bit and comes
// through the response's text decoding unchanged.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Threading;

namespace meldanix.tonopah.server
{
    public sealed class CloudServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly string folder;

        /// <summary>"METHOD /path" of each request, in the order they came.</summary>
        public readonly ConcurrentQueue<string> Requests = new ConcurrentQueue<string>();

        /// <summary>The body of each POST, by "/path".</summary>
        public readonly ConcurrentQueue<Tuple<string, string>> Posts = new ConcurrentQueue<Tuple<string, string>>();

        public CloudServer(string folder, int port)
        {
            this.folder = folder;
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            new Thread(Serve) { IsBackground = true, Name = "CloudServer" }.Start();
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException || e is InvalidOperationException)
                {
                    return;
                }
                string path = context.Request.Url.AbsolutePath;
                Requests.Enqueue(context.Request.HttpMethod + " " + path);
                using (HttpListenerResponse response = context.Response)
                {
                    if (context.Request.HttpMethod == "POST")
                    {
                        using (StreamReader reader = new StreamReader(context.Request.InputStream))
                        {
                            Posts.Enqueue(Tuple.Create(path, reader.ReadToEnd()));
                        }
                        continue;
                    }
                    string file = Path.Combine(folder, path.TrimStart('/'));
                    if (!File.Exists(file))
                    {
                        response.StatusCode = 404;
                        continue;
                    }
                    byte[] body = File.ReadAllBytes(file);
                    response.ContentType = body.Length > 0 && body[0] == '<' ? "application/xml" : "application/octet-stream";
                    response.ContentLength64 = body.Length;
                    response.OutputStream.Write(body, 0, body.Length);
                }
            }
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
