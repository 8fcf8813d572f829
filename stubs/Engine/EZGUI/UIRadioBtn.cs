// Stand-in for EZ GUI's UIRadioBtn: an on/off control; turning one on turns off the others under the same parent (one radio group); a tap turns it on.
public class UIRadioBtn : AutoSpriteControlBase
{
    protected bool btnValue;

    public bool Value
    {
        get { return btnValue; }
        set
        {
            btnValue = value;
            if (!value || transform.parent == null) return;
            foreach (UIRadioBtn other in transform.parent.GetComponentsInChildren<UIRadioBtn>(true))
                if (other != this) other.btnValue = false;
        }
    }

    protected override void OnTap()
    {
        Value = true;
    }
}
