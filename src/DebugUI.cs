/*
 * Rewrites the debug label each frame with Mob._instances.Count, printed on both the Mob and
 * MobEffect lines.
 */
using UnityEngine;

public class DebugUI : MonoBehaviour {
    public SpriteText _debugST;    
    
    void Update() {
        string content = string.Empty;
        content += string.Format("Mob={0}\n", Mob._instances.Count);
        content += string.Format("MobEffect={0}\n", Mob._instances.Count);

        _debugST.Text = content;
    }
}
