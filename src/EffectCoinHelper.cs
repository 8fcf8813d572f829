/*
 * When the pool despawns this coin effect, it credits money through GameManager, skipping that if
 * no manager exists.
 */
using UnityEngine;

public class EffectCoinHelper : MonoBehaviour {
	void OnDespawned() {
		if(null != GameManager._instance) {
            GameManager._instance.OnGetMoney();
		}
    }
}
