/*
 * Relays a shake to the PlayMaker FSM on the same object. OnShake fires the named FSM event, and a
 * static reference to the last awakened instance lets other code reach it.
 */
using UnityEngine;

public class AccountGoldUIHelper : MonoBehaviour {
    public static AccountGoldUIHelper _instance = null;

    protected PlayMakerFSM  _curFsm = null;
    public string _fsmEvent_shake = "AccountGoldUIHelper_shake";
    
    void Awake() {
        _instance = this;
        _curFsm = GetComponent<PlayMakerFSM>();
    }

    void OnDestroy() {
        _instance = null;
    }
    
    void OnShake() {
        _curFsm.Fsm.Event(_fsmEvent_shake);
    }
}
