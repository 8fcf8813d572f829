/*
 * Title screen buttons: OK moves to the main menu, and an optional privacy-policy button opens an
 * address read from settings.
 */
using UnityEngine;

public class TitleGroup : MonoBehaviour
{
	public static TitleGroup	_instance;
	
	public UIButton 			_okButton;
	public UIButton 			_privacyPolicyButton;
	
	private void Awake()
	{
		_instance = this;
		
        _okButton.scriptWithMethodToInvoke = this;
        _okButton.methodToInvoke = "OkButton_OnTab";
		
		if(_privacyPolicyButton)
		{
	        _privacyPolicyButton.scriptWithMethodToInvoke = this;
	        _privacyPolicyButton.methodToInvoke = "PrivacyPolicyButton_OnTab";
			
			// The privacy button stays in place but is hidden by zero scale unless the default
			// language is en_US.
			if(StringTable._instance._defaultLangId != StringTable.LangId.en_US)
			{
				_privacyPolicyButton.transform.localScale = Vector3.zero;
			}
		}
	}
	
	private void OkButton_OnTab()
	{
		GameManager._instance.appStateMachine.ChangeStateByID(GameManager.AppStateID.MAINMENU);
	}
	
	private void PrivacyPolicyButton_OnTab()
	{
		string url = Setting.instance.GetStringValue("/setting/privacy_policy_url");
		
		Application.OpenURL(url);
	}
}
