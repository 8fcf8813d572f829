using System;

namespace JalraZo.Net
{
    /// <summary>
    /// 동기화 처리를 위한 비동기 이벤트 처리 클래스
    /// </summary>
    public class AsyncEvent
    {
        private Delegate _event;
        private Object[] _params;

        /// <summary>
        /// 생성자
        /// </summary>
        /// <param name="evt"></param>
        /// <param name="parameters"></param>
        public AsyncEvent(Delegate evt, params Object[] parameters)
        {
            _event = evt;
            _params = parameters;
        }

        /// <summary>
        /// delegate invoke
        /// </summary>
        public void Invoke()
        {
            _event.DynamicInvoke(_params);
        }
    }
}
