/*
 * Integer session notification kinds None, Receive, Write, Open, Close, numbered 0 to 4.
 */
namespace JalraZo.Net
{
    public enum SessionNotifyType
        : int
    {
        None = 0,
        Receive = 1,
        Write = 2,
        Open = 3,
        Close = 4,
    }
}
