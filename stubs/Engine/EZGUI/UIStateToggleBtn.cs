// Stand-in for EZ GUI's UIStateToggleBtn: a control with two states; a tap moves it to the other state.
public class UIStateToggleBtn : AutoSpriteControlBase
{
    protected int curStateIndex;

    public int StateNum
    {
        get { return curStateIndex; }
    }

    public void SetToggleState(int s)
    {
        curStateIndex = s;
    }

    protected override void OnTap()
    {
        curStateIndex = (curStateIndex + 1) % 2;
    }
}
