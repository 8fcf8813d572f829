/*
 * Lets the player skip the opening scene. The skip button advances the current OpSceneState, which
 * must be the active app state.
 */
using UnityEngine;

public class OpSceneUIGroup : MonoBehaviour
{
	public UIButton _skipButton = null;
	
	public void Awake()
	{
		_skipButton.scriptWithMethodToInvoke = this;
		_skipButton.methodToInvoke = "SkipButton_OnTab";
	}
	
	void SkipButton_OnTab()
	{
		Debug.Log( "Skip" );
		OpSceneState state = GameManager._instance.appStateMachine.CurState as OpSceneState;
		state.NextState();
	}
	
}
