/*
 * Ranking screen state that only brings in the ranking panel on entry.
 */
using UnityEngine;

public class RankingState : AppState
{
    public RankingState(GameManager.AppStateID ID) : base(ID) {}

    public override void OnEnterState()
    {
        base.OnEnterState();

        UIPanelManager.instance.BringInImmediate(GUIEventHandler._instance._rankingPanel);
    }

    public override void OnLeaveState()
    {
        base.OnLeaveState();
    }
}
