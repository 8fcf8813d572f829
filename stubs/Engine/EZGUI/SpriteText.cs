// Stand-in for EZ GUI's SpriteText: keeps the text it shows.
using UnityEngine;

public class SpriteText : MonoBehaviour
{
    public string Text { get; set; } = string.Empty;
}
