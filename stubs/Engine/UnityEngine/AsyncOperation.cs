// Stand-in for UnityEngine.AsyncOperation: a level load or unload that the runtime finishes at the end of a frame.
namespace UnityEngine
{
    public class AsyncOperation
    {
        public bool isDone { get; private set; }
        public float progress { get { return isDone ? 1f : 0f; } }

        internal void Finish() { isDone = true; }
    }
}
