// Stand-in for EZ GUI's control base (AutoSpriteControlBase, POINTER_INFO, EZInputDelegate, IUIObject): the pointer input a control takes, its input delegates, and methodToInvoke invoked on a tap.
using UnityEngine;

public struct POINTER_INFO
{
    public enum INPUT_EVENT
    {
        NO_CHANGE,
        PRESS,
        RELEASE,
        TAP,
        MOVE,
        MOVE_OFF,
        RELEASE_OFF,
        DRAG,
    }

    public INPUT_EVENT evt;
    public Vector3 devicePos;
}

public delegate void EZInputDelegate(ref POINTER_INFO ptr);

public interface IUIObject
{
    GameObject gameObject { get; }
}

public interface IUIListObject : IUIObject
{
}

public abstract class AutoSpriteControlBase : AutoSpriteBase, IUIObject
{
    public MonoBehaviour scriptWithMethodToInvoke;
    public string methodToInvoke = string.Empty;
    protected bool m_controlIsEnabled = true;
    protected EZInputDelegate inputDelegate;

    public bool controlIsEnabled
    {
        get { return m_controlIsEnabled; }
        set { m_controlIsEnabled = value; }
    }

    public void AddInputDelegate(EZInputDelegate del)
    {
        inputDelegate += del;
    }

    // The engine-side input: one pointer event on this control. A disabled or inactive control, or any while
    // UIManager blocks input, takes none. The input delegates see every event; a TAP changes the control
    // (OnTap) and then invokes methodToInvoke on scriptWithMethodToInvoke (no delay is set), as EZ GUI does.
    public virtual void OnInput(ref POINTER_INFO ptr)
    {
        if (!TakesInput()) return;
        if (inputDelegate != null) inputDelegate(ref ptr);
        if (ptr.evt != POINTER_INFO.INPUT_EVENT.TAP) return;
        OnTap();
        if (scriptWithMethodToInvoke != null && !string.IsNullOrEmpty(methodToInvoke))
            scriptWithMethodToInvoke.Invoke(methodToInvoke, 0f);
    }

    bool TakesInput()
    {
        return m_controlIsEnabled && gameObject.activeInHierarchy && (UIManager.instance == null || !UIManager.instance.blockInput);
    }

    protected virtual void OnTap()
    {
    }

    // A press and release on the control, as a finger gives them (the player's `tap`). False when the control
    // takes no input or is scaled to nothing (the game hides controls so), and then nothing happens.
    public bool Press()
    {
        Vector3 scale = transform.lossyScale;
        if (!TakesInput() || scale.x == 0f || scale.y == 0f) return false;
        POINTER_INFO ptr = new POINTER_INFO { evt = POINTER_INFO.INPUT_EVENT.PRESS };
        OnInput(ref ptr);
        ptr.evt = POINTER_INFO.INPUT_EVENT.TAP;
        OnInput(ref ptr);
        return true;
    }
}
