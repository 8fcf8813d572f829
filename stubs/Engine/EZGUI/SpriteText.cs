// Stand-in for EZ GUI's SpriteText: keeps the text it shows.
using UnityEngine;

public class SpriteText : MonoBehaviour
{
    string text = string.Empty;

    public string Text
    {
        get { return text; }
        set { text = value; }
    }
}
