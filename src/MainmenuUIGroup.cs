/*
 * Main menu whose buttons are bound by name in Awake. Start, option and credit switch the app
 * state machine, and Start writes the bundle version from settings into a text sprite.
 */
using UnityEngine;

public class MainmenuUIGroup : MonoBehaviour
{
	public UIButton _startButton = null;
	public UIButton _rankingButton = null;
	public UIButton _optionButton = null;
	public UIButton _creditButton = null;
	
	public SpriteTextHelper _versionSTH = null;
	
	void Awake()
	{
		_startButton.scriptWithMethodToInvoke = this;
		_startButton.methodToInvoke = "StartButton_OnTab";
		_rankingButton.scriptWithMethodToInvoke = this;
		_rankingButton.methodToInvoke = "RankingButton_OnTab";
		_optionButton.scriptWithMethodToInvoke = this;
		_optionButton.methodToInvoke = "OptionButton_OnTab";
		_creditButton.scriptWithMethodToInvoke = this;
		_creditButton.methodToInvoke = "CreditButton_OnTab";
	}
	void Start()
	{
		_versionSTH.Refresh( Setting.instance.GetStringValue("/setting/build/version/bundle") );
	}

	void StartButton_OnTab()
	{
		GameManager._instance.appStateMachine.ChangeStateByID( GameManager.AppStateID.OP_SCENE );
	}
	void RankingButton_OnTab()
	{
	}
	void OptionButton_OnTab()
	{
		GameManager._instance.appStateMachine.ChangeStateByID( GameManager.AppStateID.OPTION );
	}
	void CreditButton_OnTab()
	{
		GameManager._instance.appStateMachine.ChangeStateByID( GameManager.AppStateID.CREDIT );
	}
	
	/// <summary>
	/// Public, unlike the tap handlers. It opens a quit confirmation popup with
	/// QuitPopup_OnYesButtonTab as the Yes action and an empty delegate as the No action.
	/// </summary>
	public void BackButton_OnTab()
	{
		PopupUIGroup._instance.Begin(
			null,
			QuitPopup_OnYesButtonTab,
			delegate(){},
			StringTable.StringId.POPUP_TITLE_DO_YOU_WANT_TO_QUIT,
			StringTable.StringId.POPUP_MESSAGE_DO_YOU_WANT_TO_QUIT, true );
	}
	void QuitPopup_OnYesButtonTab()
	{
		// With the enabled flag set, the process is killed outright; otherwise Application.Quit is
		// used.
		if( Setting.instance.GetBoolValue("/setting/ralratia/enabled") )
		{
			System.Diagnostics.Process.GetCurrentProcess().Kill();
		}
		else
		{
			Application.Quit ();
		}
	}
}
