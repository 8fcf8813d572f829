/*
 * Screen with a back button that switches the app state machine to the main menu state.
 */
using UnityEngine;

public class RankingUIGroup : MonoBehaviour {
    public UIButton                     _backButton = null;
    
    void Awake()
    {
        _backButton.scriptWithMethodToInvoke = this;
        _backButton.methodToInvoke = "BackButton_OnTab";
    }

    private void BackButton_OnTab()
    {
        GameManager._instance.appStateMachine.ChangeStateByID(GameManager.AppStateID.MAINMENU);
    }
}
