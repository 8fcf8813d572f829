/*
 * Keeps the most recently woken logger in a static instance and clears it on destroy. It calls
 * Flush every ten seconds, starting ten seconds after Start. The On hooks receive item, mob and
 * stage events.
 */
using UnityEngine;

public class GameLog : MonoBehaviour
{
	protected static GameLog _instance;
	public static GameLog instance {get {return _instance;}}


	void Awake() {
		_instance = this;
	}


	void Start() {
		InvokeRepeating("Flush", 10f, 10f);
	}

	void OnDestroy() {
		_instance = null;
	}


	void Flush() {
	}


	public void OnAppLaunch() {
	}
	
	public void OnWeaponShot(int itemId, bool isSuperShot) {
	}
	
	public void OnConsumeShot(int itemId) {
	}

	public void OnMobSpawn(string mobId, Mob.MobClass mobClass) {
	}
	
	public void OnMobDeath(string mobId, Mob.MobClass mobClass) {
	}

	public void OnStageStart(int stageIndex) {
	}

	public void OnStageFinish(bool clear) {
	}
}
