/*
 * Holds references, assigned in the inspector, to the title, menu, shop, in-game, help and other
 * panels and to the GUI camera. It publishes itself through a static instance in Awake so other
 * code can reach them. Fields left unassigned in the scene stay null.
 */
using UnityEngine;

public class GUIEventHandler : MonoBehaviour {
    public static GUIEventHandler _instance = null;
    public UIPanelBase _titlePanel;
    public UIPanelBase _mainmenuPanel;
    public UIPanelBase _shopPanel;
    public UIPanelBase _ingamePanel;
    public UIPanelBase _rankingPanel;
    public UIPanelBase _creditPanel;
    public UIPanelBase _optionPanel;
    public UIPanelBase _bossScenePanel;
    public UIPanelBase _blankScenePanel;
    public UIPanelBase _opScenePanel;
    public UIPanelBase _endingScenePanel;
    public UIPanelBase _help1Panel;
    public UIPanelBase _help2Panel;
    public UIPanelBase _help3Panel;
    public UIPanelBase _help4Panel;
    public UIPanelBase _help5Panel;
    public UIPanelBase _help6Panel;
    public UIPanelBase _help7Panel;
    public UIPanelBase _stageLoadingPanel;
    public UIPanelBase _stampPanel;
    public Camera _guiCamera;

    public void Awake() {
        _instance = this;
    }
}
