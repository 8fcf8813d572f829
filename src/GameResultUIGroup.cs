/*
 * Drives the stage result screen. When spawned from a pool, it computes the stage rewards, feeds
 * the amounts and rank names into PlayMaker FSM variables, and logs analytics. The Next button
 * pays the total through UpdateVCSeq, and on success the screen despawns itself and the app moves
 * to the shop. Gold-scrolling sounds are chosen by amount.
 */
using UnityEngine;

public class GameResultUIGroup : MonoBehaviour {
	public static GameResultUIGroup _instance = null;
	protected PlayMakerFSM _curFsm = null;
    public UIButton _nextButton;
    public SpriteTextHelper _stageSTH;

    public AudioClip _noGoldScrollingAC;
    public AudioClip _lessThan10GoldScrollingAC;
    public AudioClip _lessThan100GoldScrollingAC;
    public AudioClip _etcGoldScrollingAC;

    public AudioSource _goldScrollingAS;

	/// <summary>
	/// These strings must match the variable names defined in the attached FSM, because GetFsmInt
	/// and GetFsmString look them up by name.
	/// </summary>
	protected string _fsmVariable_jewel = "GameResultUIGroup_jewel";
	protected string _fsmVariable_chp = "GameResultUIGroup_chp";
	protected string _fsmVariable_acu = "GameResultUIGroup_acu";
	protected string _fsmVariable_chp_rank = "GameResultUIGroup_chp_rank";
	protected string _fsmVariable_acu_rank = "GameResultUIGroup_acu_rank";

    protected int _reward = 0;
	
	void Awake() {
        _curFsm = GetComponent<PlayMakerFSM>();        
	}

	void OnSpawned() {
		_instance = this;
        _stageSTH.Refresh(Stage._instance.curStageIndex);    
        int stage, chpReward, acuReward;
        float chpRate, acuRate;
        GameManager._instance.CalcResultReward(out stage, out chpRate, out acuRate, out chpReward, out acuReward);
        _curFsm.Fsm.GetFsmInt(_fsmVariable_chp).Value = chpReward;
        _curFsm.Fsm.GetFsmInt(_fsmVariable_acu).Value = acuReward;
        _curFsm.Fsm.GetFsmInt(_fsmVariable_jewel).Value = Stage._instance.jewel;
        _curFsm.Fsm.GetFsmString(_fsmVariable_chp_rank).Value = GetChpRank(chpRate);
        _curFsm.Fsm.GetFsmString(_fsmVariable_acu_rank).Value = GetAcuRank(acuRate);
        // The amount paid on Next is jewels plus both rewards; for example, 5 jewels with rewards
        // of 30 and 20 gives 55.
        _reward = Stage._instance.jewel + chpReward + acuReward;

        _nextButton.scriptWithMethodToInvoke = this;
        _nextButton.methodToInvoke = "OnNextButton";

        FlurryLogger.On_USER_STAGE(GetAcuRank(acuRate), GetChpRank(chpRate));

        // Slots are numbered 1 to 3, and ids of 0 or below are skipped.
        for (int i = 1; i <= 3; ++i) {
            int weaponId = SaveData.GetWeaponSlot(i);
            if (weaponId > 0)
                FlurryLogger.On_USE_WEAPON_X(weaponId);
        }
        for (int i = 1; i <= 3; ++i) {
            int skillId = SaveData.GetConsumeSlot(i);
            if (skillId > 0)
                FlurryLogger.On_USE_SKILL_X(skillId);
        }
    }

    void OnDespawned() {
        _instance = null;
    }

	void OnNextButton() { 
		// The handler is attached before Begin so that it is in place when the sequence reports
		// success.
		UpdateVCSeq._instance.succeededEvent += OnRewardPaid;
		UpdateVCSeq._instance.Begin(_reward, "STAGE_RESULT", 0, string.Empty); 
    }

	void OnRewardPaid() {
		// Despawning returns this object to the IngameEffect pool, whose OnDespawned callback
		// clears _instance before the state change.
		PoolManager.Pools["IngameEffect"].Despawn(transform);

        GameManager._instance.appStateMachine.ChangeStateByID(GameManager.AppStateID.SHOP); 

        Stage._instance.curStageIndex = SaveData.GetCurStage();
    }

    protected void OnGoldScrolling(int gold) {
        Debug.Log("OnGoldScrolling " + gold);
        // Picks one clip by amount: 0 or less, 1 to 9, 10 to 99, and 100 or more. A clip slot left
        // null plays nothing.
        if (gold <= 0) {
            if (null != _noGoldScrollingAC) {
                _goldScrollingAS.PlayOneShot(_noGoldScrollingAC);
            }
        }
        else if (gold < 10) {
            if (null != _lessThan10GoldScrollingAC) {
                _goldScrollingAS.PlayOneShot(_lessThan10GoldScrollingAC);
            }
        }
        else if (gold < 100) {
            if (null != _lessThan100GoldScrollingAC) {
                _goldScrollingAS.PlayOneShot(_lessThan100GoldScrollingAC);
            }
        }
        else {
            if (null != _etcGoldScrollingAC) {
                _goldScrollingAS.PlayOneShot(_etcGoldScrollingAC);
            }
        }
    }

    /// <summary>
    /// Maps the rate to a rank name: below 0.4 is D, below 0.6 C, below 0.8 B, below 1 A, and 1 or
    /// above S. So 0.75 gives Rank_B.
    /// </summary>
    protected string GetChpRank(float point) {
        if (point < 0.4f) {
            return "Rank_D";
        }
        if (point < 0.6f) {
            return "Rank_C";
        }
        if (point < 0.8f) {
            return "Rank_B";
        }
        if (point < 1f) {
            return "Rank_A";
        }

        return "Rank_S";
    }

    /// <summary>
    /// Uses lower cut-offs than GetChpRank (0.35, 0.5, 0.65 and 0.8), so the same 0.75 gives Rank_A
    /// here.
    /// </summary>
    protected string GetAcuRank(float point) {
        if (point < 0.35f) {
            return "Rank_D";
        }
        if (point < 0.5f) {
            return "Rank_C";
        }
        if (point < 0.65f) {
            return "Rank_B";
        }
        if (point < 0.8f) {
            return "Rank_A";
        }

        return "Rank_S";
    }
}
