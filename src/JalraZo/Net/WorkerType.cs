/*
 * Worker kinds numbered 0 to 3, with None at -1 outside them.
 */
namespace JalraZo.Net
{
    #region WorkerType
    public enum WorkerType
        : int
    {
        None = -1,
        Acceptor = 0,
        Connector = 1,
        DatabaseWorker = 2,
        Timer = 3,
    }
    #endregion
}
