// Stand-in for EZ GUI's panels (UIPanelBase, UIPanel, UIPanelManager): BringInImmediate shows one panel, hides the others and remembers it as the current panel.
using UnityEngine;

public abstract class UIPanelBase : MonoBehaviour
{
}

public class UIPanel : UIPanelBase
{
}

public class UIPanelManager : MonoBehaviour
{
    static UIPanelManager s_Instance;
    protected UIPanelBase curPanel;

    public static UIPanelManager instance
    {
        get { return s_Instance; }
    }

    public UIPanelBase CurrentPanel
    {
        get { return curPanel; }
    }

    void Awake()
    {
        s_Instance = this;
    }

    // Hides every panel under the manager and the current one, then shows this one.
    public void BringInImmediate(UIPanelBase panel)
    {
        foreach (UIPanelBase other in GetComponentsInChildren<UIPanelBase>(true))
            if (other != panel) other.gameObject.SetActiveRecursively(false);
        if (curPanel != null && curPanel != panel) curPanel.gameObject.SetActiveRecursively(false);
        curPanel = panel;
        panel.gameObject.SetActiveRecursively(true);
    }

    public void BringInImmediate(string panelName)
    {
        foreach (UIPanelBase panel in GetComponentsInChildren<UIPanelBase>(true))
        {
            if (panel.name != panelName) continue;
            BringInImmediate(panel);
            return;
        }
        Debug.LogWarning("UIPanelManager: no panel " + panelName);
    }
}
