// Stand-in for EZ GUI's UIStateToggleBtn: a control with stateCount states; a tap moves it to the next state.
public class UIStateToggleBtn : AutoSpriteControlBase
{
    public int stateCount = 2;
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
        curStateIndex = (curStateIndex + 1) % stateCount;
    }
}
