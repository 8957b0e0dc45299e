// Stand-in for the Giphy upload server (GiphyServer.UploadServer): takes a multipart/form-data upload on 127.0.0.1,
// keeps the file and answers with an id computed from it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;

namespace GiphyServer
{
    public sealed class UploadServer : IDisposable
    {
        private HttpListener Listener = new HttpListener();

        /// <summary>Starts serving on a free port of this machine.</summary>
        public UploadServer()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            Url = "http://127.0.0.1:" + port;
            Listener.Prefixes.Add(Url + "/");
            Listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        /// <summary>The server's address, "http://127.0.0.1:PORT".</summary>
        public string Url { get; private set; }

        /// <summary>The last file received, its name, and the text fields of its form.</summary>
        public byte[] LastFile { get; private set; }
        public string LastFileName { get; private set; }
        public Dictionary<string, string> LastFields { get; private set; }

        public void Dispose()
        {
            Listener.Close();
        }

        private void Serve()
        {
            try
            {
                while (true)
                {
                    HttpListenerContext context = Listener.GetContext();
                    int status = Handle(context.Request, out string answer);
                    byte[] body = Encoding.UTF8.GetBytes(answer);
                    context.Response.StatusCode = status;
                    context.Response.ContentType = "application/json";
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            }
            catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException || e is InvalidOperationException)
            {
                // Stopped by Dispose.
            }
        }

        private int Handle(HttpListenerRequest request, out string answer)
        {
            // The body with a line break before it, so that every delimiter is "\r\n--" and the boundary.
            MemoryStream data = new MemoryStream();
            data.Write("\r\n"u8);
            request.InputStream.CopyTo(data);
            string type = request.ContentType ?? string.Empty;
            int at = type.IndexOf("boundary=", StringComparison.OrdinalIgnoreCase);
            byte[] file = null;
            string fileName = null;
            Dictionary<string, string> fields = new Dictionary<string, string>();
            if (request.HttpMethod == "POST" && at >= 0)
            {
                byte[] delimiter = Encoding.ASCII.GetBytes("\r\n--" + type.Substring(at + 9).Split(';')[0].Trim('"', ' '));
                ReadOnlySpan<byte> rest = new ReadOnlySpan<byte>(data.ToArray());
                int next = rest.IndexOf(delimiter);
                while (next >= 0)
                {
                    rest = rest.Slice(next + delimiter.Length);
                    next = rest.IndexOf(delimiter);
                    int split = rest.IndexOf("\r\n\r\n"u8);
                    if (next < 0 || split < 0 || split > next)
                    {
                        break;
                    }
                    string headers = Encoding.UTF8.GetString(rest.Slice(0, split));
                    byte[] content = rest.Slice(split + 4, next - split - 4).ToArray();
                    string name = Param(headers, "name");
                    if (name == "file")
                    {
                        file = content;
                        fileName = Param(headers, "filename");
                    }
                    else if (name != null)
                    {
                        fields[name] = Encoding.UTF8.GetString(content);
                    }
                }
            }
            // Any POST with a non-empty file part is accepted here; Giphy's upload API also
            // requires an api_key, which this server never checks, and the other fields only end
            // up in LastFields.
            if (file == null || file.Length == 0)
            {
                answer = "{\"meta\":{\"status\":400,\"msg\":\"no file\"}}";
                return 400;
            }
            LastFile = file;
            LastFileName = fileName;
            LastFields = fields;
            // The id is the first 16 lowercase hex digits of the file's SHA-256, so the same file
            // always gets the same id, unlike Giphy, which assigns its own id to each upload.
            string id = Convert.ToHexString(SHA256.HashData(file)).Substring(0, 16).ToLowerInvariant();
            answer = "{\"data\":{\"id\":\"" + id + "\"}}";
            return 200;
        }

        /// <summary>A parameter of the part's Content-Disposition, quoted or not.</summary>
        private static string Param(string headers, string key)
        {
            foreach (string piece in headers.Split(new[] { ';', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] pair = piece.Trim().Split('=', 2);
                if (pair.Length == 2 && pair[0].Equals(key, StringComparison.OrdinalIgnoreCase))
                {
                    return pair[1].Trim('"');
                }
            }
            return null;
        }
    }
}
