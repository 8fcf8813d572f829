// Stand-in for EZ GUI's UIProgressBar: keeps its fill value, clamped to 0..1.
public class UIProgressBar : AutoSpriteControlBase
{
    protected float m_value;

    public float Value
    {
        get { return m_value; }
        set { m_value = value < 0f ? 0f : value > 1f ? 1f : value; }
    }
}
