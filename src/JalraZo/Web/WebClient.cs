/*
 * Builds an HTTP POST request with an octet-stream content type and holds it together with a
 * payload buffer and a Packet slot; nothing here sends or writes them.
 */
using System.Net;

namespace JalraZo.Web
{
    class WebClient
    {
        public WebClient(string url, byte[] buffer)
        {
            Request = (HttpWebRequest)System.Net.WebRequest.Create(url);
            Request.ContentType = "application/octet-stream";
            Request.Method = "POST";
            Buffer = buffer;
        }
        public HttpWebRequest Request { get; set; }
        public byte[] Buffer { get; set; }
        public JalraZo.Buffer.Packet DecryptedPacket { get; set; }
    }
}
