/*
 * Abstract base that pairs a server id with a worker type; both are set by the constructor and
 * stay writable through their properties.
 */
namespace JalraZo.Net
{
    public abstract class WorkerDesc
    {
        protected int _server_id;
        protected WorkerType _worker_type = WorkerType.None;

        public WorkerDesc(int server_id, WorkerType worker_type)
        {
            _server_id = server_id;
            _worker_type = worker_type;
        }

        public int ServerId
        {
            get { return _server_id; }
            set { _server_id = value; }
        }

        public WorkerType WorkerType
        {
            get { return _worker_type; }
            set { _worker_type = value; }
        }
    }
}
