/*
 * Controls the armor model. Awake gives its renderer a private copy of the material. Reset
 * textures that copy from the item in the saved armor slot and returns the body and cannon
 * animations to idle, and Shot plays the shot clip on both before queuing idle. Reset relies on
 * Awake having made the copy.
 */
using UnityEngine;

public class Armor : MonoBehaviour 
{
    public static Armor _instance;

    protected Material _material;
    public Renderer _renderer;

    public Animation _animation;
    public Animation _cannonAnimation;

    private void Awake()
    {
        _instance = this;

        // self-instantiate material
        _material = (Material)Instantiate(_renderer.sharedMaterial);
        // Assigning the clone back means texture changes in Reset reach only this renderer, not
        // others sharing the original material; OnDestroy frees the clone.
        _renderer.sharedMaterial = _material;
    }
    
    private void OnDestroy()
    {
        // destroy self-instantiated material
        Destroy(_material);
    }

    private void Start()
    {
        Reset();
    }

    // change armor texture by using armor slot
    public void Reset()
    {
        // texture
        string path = GameManager._instance.iteminfos[SaveData.GetArmorSlot()].curArmor._texture;
        Texture2D texture = (Texture2D)Resources.Load(path, typeof(Texture2D));
        _material.mainTexture = texture;

        _animation.CrossFade("Idle", 0.2f);
        _cannonAnimation.PlayQueued("Idle", QueueMode.CompleteOthers);
    }

    // play shot animation
    public void Shot()
    {
        // Stopping first restarts the shot even if one is already playing; idle fades back in once
        // it ends.
        _animation.Stop();
        _animation.CrossFade("Shot");
        _animation.CrossFadeQueued("Idle", 0.2f);

        _cannonAnimation.Play("Shot");
        _cannonAnimation.PlayQueued("Idle", QueueMode.CompleteOthers);
    }
}
