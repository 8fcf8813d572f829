/*
 * Adds Send to the worker contract, reporting per Packet whether it succeeded.
 */
using JalraZo.Buffer;

namespace JalraZo.Net
{
    public interface INetworkWorker
        : IWorker
    {
        bool Send(Packet packet);
    }
}
