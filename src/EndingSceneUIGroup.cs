/*
 * Wires the ending scene's skip button so that a tap logs "Skip" and calls
 * Stage._instance.OnFinishStart.
 */
using UnityEngine;

public class EndingSceneUIGroup : MonoBehaviour {
    public UIButton _skipButton;

    public void Awake() {
        _skipButton.scriptWithMethodToInvoke = this;
        _skipButton.methodToInvoke = "SkipButton_OnTab";
    }

    protected void SkipButton_OnTab() {
        Debug.Log("Skip");
        Stage._instance.OnFinishStart();
    }
}
