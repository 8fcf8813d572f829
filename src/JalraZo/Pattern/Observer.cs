using System;

namespace JalraZo.Pattern
{
    #region ISubject
    /// <summary>
    /// Subject 역할을 하는 오브젝트틀은 IObserver를 등록, 해지하는 메쏘드들을 지원하여야 합니다
    /// </summary>
    public interface ISubject<T_NOTIFY_TYPE>
    {
        void ClearObserver();
        void Attach(IObserver<T_NOTIFY_TYPE> observer);
        bool Detach(IObserver<T_NOTIFY_TYPE> observer);
        void Notify(T_NOTIFY_TYPE notify_type);
    }
    #endregion

    #region IObserver
    /// <summary>
    /// Observer 역할을 하는 오브젝트들은 Subject가 보내는 통지(Notify)를 받을 수 있는 메쏘드들을 지원하여야 합니다
    /// </summary>
    public interface IObserver<T_NOTIFY_TYPE>
    {
        void UpdateSubject(ISubject<T_NOTIFY_TYPE> subject, T_NOTIFY_TYPE notify_type);
    }
    #endregion
}
