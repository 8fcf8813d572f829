/*
 * Castle item component: registers four upgradable values with the sibling Iteminfo. Refresh turns
 * their upgrade levels into a castle level and the matching build step.
 */
using UnityEngine;

public class IteminfoComCastle : MonoBehaviour {
	[System.Serializable]
	public class CastleStep {
		public int _beginLevel;
		public string _iconName; // 캐슬 스텝 정보 UI에 사용된다
		public int[] _layers; // 진짜 캐슬 빌드 업에 사용됨
		public StringTable.StringId _castleStepName;
	}

	public CastleUpgradableValue _hpMax;
	public CastleUpgradableValue _hpRecovery;
	public CastleUpgradableValue _syncope;
	public CastleUpgradableValue _knockback;

	public CastleStep[] _castleSteps;

	protected int _castleLevel;
	protected CastleStep _curCastleStep;
	public CastleStep curCastleStep {get {return _curCastleStep;}}
	public int castleLevel {get {return _castleLevel;}}

	protected Iteminfo _curIteminfo;
	public Iteminfo curIteminfo {get {return _curIteminfo;}}


	void Awake() {
		_curIteminfo = GetComponent<Iteminfo>();

		_curIteminfo.upgradableValues.Add(Iteminfo.UpgradableType.CASTLE_HP_MAX, _hpMax);
		_curIteminfo.upgradableValues.Add(Iteminfo.UpgradableType.CASTLE_HP_RECOVERY, _hpRecovery);
		_curIteminfo.upgradableValues.Add(Iteminfo.UpgradableType.CASTLE_SYNCOPE, _syncope);
		_curIteminfo.upgradableValues.Add(Iteminfo.UpgradableType.CASTLE_KNOCKBACK, _knockback);
		
		// Iteminfo.Refresh calls Refresh again after it loads the saved levels.
		Refresh();
	}

	public void Refresh() {
		_castleLevel = 1;
		_castleLevel += _hpMax.upgradeLevel;
		_castleLevel += _hpRecovery.upgradeLevel;
		_castleLevel += _syncope.upgradeLevel;
		_castleLevel += _knockback.upgradeLevel;

		// Keeps the last step whose _beginLevel is reached, so steps need ascending begin levels.
		// Example: levels 2, 1, 0 and 3 give castle level 7, and begin levels 1, 5 and 10 select
		// the step at 5. If no step qualifies, the previous step stays.
		foreach(CastleStep step in _castleSteps) {
			if(_castleLevel >= step._beginLevel) {
				_curCastleStep = step;
			}
		}
	}
}
