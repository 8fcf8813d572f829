/*
 * Content types number 0 to 2, Json and Xml implicitly; internal IWebRequest takes Packets through
 * Request and exposes Update.
 */
using JalraZo.Buffer;

namespace JalraZo.Web
{
    #region HttpContentType
    public enum HttpContentType
        : int
    {
        Binary = 0,
        Json,
        Xml,
    }
    #endregion

    #region IWebRequest
    interface IWebRequest
    {
        void Update();
        bool Request(Packet packet);
    }
    #endregion
}
