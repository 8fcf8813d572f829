/*
 * Remembers which reward type a pooled effect carries. When the pool despawns it, the code logs
 * that type and then sends it by message to the reward manager's OnEffectDestory handler.
 */
using UnityEngine;

public class EffectMobrewardHelper : MonoBehaviour {
	protected MobrewardManager.MobrewardType _mobrewardType;

    public void SetMobrewardType(MobrewardManager.MobrewardType mobrewardType) {
        _mobrewardType = mobrewardType;
    }

    void OnDespawned() {
		if (null != MobrewardManager._instance) {
		    Debug.Log("OnDespawned " + _mobrewardType);
            MobrewardManager._instance.SendMessage("OnEffectDestory", _mobrewardType);
		}
    }
}
