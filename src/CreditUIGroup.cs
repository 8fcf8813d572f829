/*
 * Fills the credits screen with version strings from the Setting store and the device uuid, and
 * chooses every frame which customer-service block to show. The back button returns to the main
 * menu.
 */
using UnityEngine;

public class CreditUIGroup : MonoBehaviour {
    public UIButton _backButton;
    public SpriteTextHelper _versionSTH;
    public SpriteTextHelper _cscodeSTH;
    public SpriteTextHelper _buildVersionSTH;
    public GameObject _SKT_Notice;
    public GameObject _GOOGLE_CSCode;
    void Awake() {
        _backButton.scriptWithMethodToInvoke = this;
        _backButton.methodToInvoke = "BackButton_OnTab";
    }

    void Start() {
        // The Setting paths are read once in Start, so these labels keep their values while the
        // screen stays loaded.
        _versionSTH.Refresh(Setting.instance.GetStringValue("/setting/build/version/bundle"));
        _buildVersionSTH.Refresh(Setting.instance.GetStringValue("/setting/build/version/build"));
        _cscodeSTH.Refresh(SystemInfo2.uuid);
    }

    void Update()
    {
        string versionName = Setting.instance.GetStringValue("/setting/version_name");
        // The four SKT version names show the SKT notice and hide the Google code block. Any other
        // value, including null, does the reverse.
        switch (versionName)
        {
            case "SKTFREE":
            case "SKTFREE_QA":
            case "SKTPAID":
            case "SKTPAID_QA":
                _GOOGLE_CSCode.gameObject.SetActiveRecursively(false);
                _SKT_Notice.gameObject.SetActiveRecursively(true);
                break;
            default:
                _GOOGLE_CSCode.gameObject.SetActiveRecursively(true);
                _SKT_Notice.gameObject.SetActiveRecursively(false);
                break;
        }
    }

    protected void BackButton_OnTab() {
        GameManager._instance.appStateMachine.ChangeStateByID(GameManager.AppStateID.MAINMENU);
    }
}
