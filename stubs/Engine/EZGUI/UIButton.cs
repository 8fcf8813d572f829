// Stand-in for EZ GUI's UIButton: a control whose tap invokes methodToInvoke (see AutoSpriteControlBase).
public class UIButton : AutoSpriteControlBase
{
}
