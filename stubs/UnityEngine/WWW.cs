// Stand-in for the Unity engine (UnityEngine.WWW, WWWForm): a real HTTP POST of a multipart/form-data form through
// the framework's HttpClient; the host points the URL at this machine (Host.MapUrl).
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;

namespace UnityEngine
{
    public class WWWForm
    {
        private List<HttpContent> Parts = new List<HttpContent>();

        public void AddField(string fieldName, string value)
        {
            Add(new StringContent(value ?? string.Empty), fieldName, null);
        }

        public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType)
        {
            ByteArrayContent part = new ByteArrayContent(contents);
            part.Headers.ContentType = new MediaTypeHeaderValue(mimeType ?? "application/octet-stream");
            Add(part, fieldName, fileName ?? "file.dat");
        }

        private void Add(HttpContent part, string name, string fileName)
        {
            ContentDispositionHeaderValue disposition = new ContentDispositionHeaderValue("form-data");
            disposition.Name = "\"" + name + "\"";
            if (fileName != null)
            {
                disposition.FileName = "\"" + fileName + "\"";
            }
            part.Headers.ContentDisposition = disposition;
            Parts.Add(part);
        }

        internal HttpContent ToContent()
        {
            MultipartFormDataContent content = new MultipartFormDataContent();
            foreach (HttpContent part in Parts)
            {
                content.Add(part);
            }
            return content;
        }
    }

    public class WWW
    {
        private static HttpClient Client;

        private volatile bool Done;

        /// <summary>Posts the form at once; the answer comes on another thread.</summary>
        public WWW(string url, WWWForm form)
        {
            this.url = url;
            string address = Host.Route(url);
            if (address == null)
            {
                // Only this machine is reachable: a named outside host is offline.
                error = "Cannot resolve destination host";
                Done = true;
            }
            else
            {
                Client ??= new HttpClient();
                _ = Post(address, form.ToContent());
            }
        }

        public string url { get; private set; }
        public bool isDone { get { return Done; } }
        /// <summary>
        /// Jumps from 0 to 1 when the request ends; Unity's WWW reports fractional progress while
        /// downloading.
        /// </summary>
        public float progress { get { return Done ? 1f : 0f; } }
        public float uploadProgress { get { return Done ? 1f : 0f; } }
        public string text { get; private set; } = string.Empty;
        public string error { get; private set; }

        private async Task Post(string address, HttpContent content)
        {
            try
            {
                using (HttpResponseMessage response = await Client.PostAsync(address, content).ConfigureAwait(false))
                {
                    text = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
                    if (!response.IsSuccessStatusCode)
                    {
                        error = (int)response.StatusCode + " " + response.ReasonPhrase;
                    }
                }
            }
            catch (Exception e)
            {
                error = e.Message;
            }
            Done = true;
        }
    }
}
