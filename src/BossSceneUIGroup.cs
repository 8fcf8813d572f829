/*
 * Hides the skip button at zero scale each time the boss scene is enabled and reveals it once
 * _skipEanbledTime seconds pass. A tap moves the app to INGAME.
 */
using UnityEngine;

public class BossSceneUIGroup : MonoBehaviour {
    public Transform _skipTM;
    public UIButton _skipButton;

    protected float _beginTime = 0;
    public float _skipEanbledTime = 3;

    public void Awake() {
        _skipButton.scriptWithMethodToInvoke = this;
        _skipButton.methodToInvoke = "SkipButton_OnTab";

        _skipTM.localScale = Vector3.zero;
    }

    void OnEnable() {
        _beginTime = Time.time;
        _skipTM.localScale = Vector3.zero;
    }

    void OnDisable() {
    }

    void Update() {
        // Example: if the scene is enabled at 10 s with the default 3 s delay, the button appears
        // on the first frame after 13 s.
        if (_beginTime + _skipEanbledTime < Time.time) {
            _beginTime = -1;
            _skipTM.localScale = Vector3.one;
        }
    }

    void SkipButton_OnTab() {
        GameManager._instance.appStateMachine.ChangeStateByID(GameManager.AppStateID.INGAME);
    }
}
