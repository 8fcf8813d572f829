/*
 * Every updateInterval seconds, computes frames per second from the frames and real time elapsed
 * since the last refresh. It writes the value, colour-tagged, into the SpriteText on the same
 * object.
 */
using UnityEngine;

public class FPS : MonoBehaviour {
    protected int lastFrames = 0;
    protected SpriteText _spriteText = null;
    protected float _lastUpdateTime = 0;  
    public float updateInterval = 0.5f;

    void Awake() {
        _spriteText = GetComponent<SpriteText>();
    }

    void Start() {  
        _lastUpdateTime = Time.realtimeSinceStartup;  
        InvokeRepeating("Refresh", updateInterval, updateInterval);
        lastFrames = Time.frameCount;
    }  
    
    void Refresh() {
        float timeNow = Time.realtimeSinceStartup;
        // Example: 15 frames over 0.5 s gives 30.00, which is not below 30 and so shows green.
        // Below 10 shows red, and 10 to under 30 shows yellow.
        float fps = (Time.frameCount - lastFrames) / (timeNow - _lastUpdateTime);
        lastFrames = Time.frameCount;
        string sign = string.Empty;
        if (fps < 10) {
            sign = "[#FF0000]";
        } else if (fps < 30) {
            sign = "[#FFFF00]";
        } else {
            sign = "[#00FF00]";
        }
        _spriteText.Text = sign + fps.ToString("f2");
        _lastUpdateTime = timeNow;
    }  
}
