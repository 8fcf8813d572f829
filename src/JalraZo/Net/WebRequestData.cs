/*
 * Bundles an index, a URL and a byte buffer; the constructor sets all three.
 */
namespace JalraZo.Net
{
    internal class WebRequestData
    {
        private int _index = -1;
        private string _url = string.Empty;
        private byte[] _buffer;

        public WebRequestData(int index, string url, byte[] buffer)
        {
            _index = index;
            _url = url;
            _buffer = buffer;
        }
    }
}
