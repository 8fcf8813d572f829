// Stand-in for EZ GUI / SpriteManager 2's sprite classes (AutoSpriteBase, PackedSprite, UVAnimation): blank art that keeps which animation it plays.
using System.Collections.Generic;
using UnityEngine;

public class UVAnimation
{
    public string name;
}

public abstract class AutoSpriteBase : MonoBehaviour
{
    // The sprite's animations; the art is blank, so an animation asked for by a new name or index is added.
    public List<UVAnimation> animations = new List<UVAnimation>();
    protected UVAnimation curAnim;

    public void DoAnim(string name)
    {
        UVAnimation anim = animations.Find(a => a.name == name);
        if (anim == null) animations.Add(anim = new UVAnimation { name = name });
        curAnim = anim;
    }

    public void DoAnim(int index)
    {
        while (animations.Count <= index) animations.Add(new UVAnimation { name = animations.Count.ToString() });
        curAnim = animations[index];
    }

    // Null until an animation has been played.
    public UVAnimation GetCurAnim()
    {
        return curAnim;
    }
}

public class PackedSprite : AutoSpriteBase
{
}
