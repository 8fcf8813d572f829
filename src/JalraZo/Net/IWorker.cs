/*
 * Disposable worker contract: Start and Close, plus its WorkerType and started state.
 */
using System;

namespace JalraZo.Net
{
    public interface IWorker
        : IDisposable
    {
        bool Start();
        void Close();
        WorkerType Type { get; }
        bool IsStart { get; }
    }
}
