/*
 * Drives the in-game HUD each frame by reading stage, castle, weapon, magic, boss and buff state
 * from their static instances and writing it into progress bars, sprite texts and sprite icons.
 * Awake records the singleton and binds the consume-slot and pause buttons to the tap handlers
 * below by method name, so those handler names must match the strings built there. Visibility is
 * switched throughout by setting a transform's localScale to one or zero rather than deactivating
 * objects. A consume-slot tap goes to Magic.Shot, and the returned result picks which feedback
 * prefab, if assigned, is spawned.
 */
using UnityEngine;

public class GameUIGroup : MonoBehaviour
{
	/// <summary>
	/// Set in Awake and cleared in OnDestroy, so it is null before this HUD wakes and after it is
	/// destroyed.
	/// </summary>
	public static GameUIGroup _instance = null;
	/// <summary>
	/// Awake() 에서 저장
	/// </summary>
	protected GameObject _curGameObject = null;
	
	public SpriteTextHelper _curStateSTH = null;
	public UIProgressBar _curKillCountPB = null;
	public Transform _goalBeginTM = null;
	public Transform _goalEndTM = null;
	public Transform _goalIconTM = null;
	public SpriteTextHelper _curCastleHpSTH = null;
	public SpriteTextHelper _curGoldSTH = null;
	
	public GameObject _bossHpGroup = null;
	public UIProgressBar[] _bossHpPBs = null;
	
	public UIProgressBar _castleHpPB = null;
	public GameObject _goalHpGO = null;

	[System.Serializable]
	public class WeaponSlotGroup
	{
		public PackedSprite _iconPS = null;
		public PackedSprite _selectedPS = null;
		public UIProgressBar _overheatPB = null;
		public UIProgressBar _cooltimePB = null;
	}
	[System.Serializable]
	public class ConsumeSlotGroup
	{
		public UIButton _button = null;
		public PackedSprite _iconPS = null;
		public PackedSprite _readyPS = null;
		public UIProgressBar _cooltimePB = null;
		public Transform _goldFeeRoot = null;
		public SpriteTextHelper _goldFeeSTH = null;
		public Transform _cashFeeRoot = null;
		public SpriteTextHelper _cashFeeSTH = null;
	}
	[System.Serializable]
	public class BuffSlotGroup
	{
		public Transform _rootTM = null;
		public UIProgressBar _timerPB = null;
		public PackedSprite _iconPS = null;
	}
	/// <summary>
	/// These arrays are indexed in parallel with static instance lists: weapon slot i reads
	/// Weapon._instances[i] and consume slot i reads Magic._instances[i], so those lists must be at
	/// least as long as these arrays.
	/// </summary>
	public WeaponSlotGroup[] _weaponSlotGroups = null;
	public ConsumeSlotGroup[] _consumeSlotGroups = null;
	public BuffSlotGroup[] _buffSlotGroups = null;
	
	public GameObject _consumeSuccessPrefab = null;
	public GameObject _consumeItemIsNullPrefab = null;
	public GameObject _consumeNotEnoughMoneyPrefab = null;
	public GameObject _consumeNotReadyPrefab = null;
	
	public UIButton _pauseButton = null;
	
	public IntAnimationHelper _jewelIntAnimationHelper = null;
	
	void Awake()
	{
		_instance = this;
		
		_curGameObject = gameObject;
		
		for( int slot = 0 ; slot < _consumeSlotGroups.Length ; ++slot )
		{
			_consumeSlotGroups[slot]._button.scriptWithMethodToInvoke = this;
			// Handler names are one-based: slot 0 binds OnConsumeSlot1ButtonTab, which passes 0
			// back to OnConsumeSlotButtonTab. Handlers exist only for the first three slots.
			_consumeSlotGroups[slot]._button.methodToInvoke = string.Format("OnConsumeSlot{0}ButtonTab", slot+1);
		}
		
		_pauseButton.scriptWithMethodToInvoke = this;
		_pauseButton.methodToInvoke = "OnPauseButtonTab";
	}
	void OnDestroy()
	{
		_instance = null;
	}

	void Update()
	{
		if( _curGameObject.active == false )
			return;
		
		//---------------------------------------------------------------------
		// 현재 스테이지 상태
		//---------------------------------------------------------------------
		if( Stage._instance.curStageState == Stage.StageState.Normal ||
			Stage._instance.curStageState == Stage.StageState.Rush )
		{
			_curKillCountPB.transform.localScale = Vector3.one;
			// The goal rate empties the kill bar and moves the icon along its track: at a rate of
			// 0.3 the bar shows 0.7 and the icon sits 30% of the way from the begin marker to the
			// end marker.
			_curKillCountPB.Value = 1.0f - Stage._instance.GetGoalRate();
			
			_goalIconTM.localScale = Vector3.one;
			_goalIconTM.position = Vector3.Lerp( _goalBeginTM.position, _goalEndTM.position, Stage._instance.GetGoalRate() );
		}
		else
		{
			_curKillCountPB.transform.localScale = Vector3.zero;
			_goalIconTM.localScale = Vector3.zero;
		}
		
		_curStateSTH.Refresh(Stage._instance.curStageIndex);
		
		//---------------------------------------------------------------------
		// 성 체력
		//---------------------------------------------------------------------
		_curCastleHpSTH.Refresh(Mathf.Floor(Castle._instance.curHp));
		_castleHpPB.Value = Castle._instance.curHp / Castle._instance.hpMax;
		
		//---------------------------------------------------------------------
		// 무기 슬롯
		//---------------------------------------------------------------------
		for( int slot = 0 ; slot < _weaponSlotGroups.Length ; ++ slot )
		{
			Weapon weapon = Weapon._instances[slot];
			// A missing weapon, or one without weapon info, shows an empty slot with no heat, a
			// full cooldown bar and no icon or selection frame. A filled slot reads its cooldown
			// from the static Weapon.GetCoolTimeRate, so every filled slot shows the same
			// cooldown.
			if( null == weapon || null == weapon.weaponinfo )
			{
				_weaponSlotGroups[slot]._overheatPB.Value = 0.0f;
				_weaponSlotGroups[slot]._cooltimePB.Value = 1.0f;
				_weaponSlotGroups[slot]._iconPS.transform.localScale = Vector3.zero;
				_weaponSlotGroups[slot]._selectedPS.transform.localScale = Vector3.zero;
			}
			else
			{
				// overheat
				_weaponSlotGroups[slot]._overheatPB.Value = 1.0f - weapon.curMpRate;
				
				// cooltime
				_weaponSlotGroups[slot]._cooltimePB.Value = Weapon.GetCoolTimeRate();
				
				// selected
				if( slot == SelectWeaponButtonHelper.selectIndex )
				{
					_weaponSlotGroups[slot]._selectedPS.transform.localScale = Vector3.one;
				}
				else
				{
					_weaponSlotGroups[slot]._selectedPS.transform.localScale = Vector3.zero;
				}
				
				// icon
				int itemId = weapon.weaponinfo.curIteminfo._id;
				// An item id of 0 hides the icon. Any other id is turned into a string and played
				// as the icon sprite's animation name, so the sprite needs an animation named
				// after each item id.
				if( itemId == 0 )
				{
					_weaponSlotGroups[slot]._iconPS.transform.localScale = Vector3.zero;
				}	
				else
				{
					_weaponSlotGroups[slot]._iconPS.transform.localScale = Vector3.one;
					_weaponSlotGroups[slot]._iconPS.DoAnim(itemId.ToString());
				}
			}
		}
		
		//---------------------------------------------------------------------
		// 마법(소비) 슬롯
		//---------------------------------------------------------------------
		for( int slot = 0 ; slot < _consumeSlotGroups.Length ; ++ slot )
		{
			ConsumeSlotGroup consumeSlotGroup = _consumeSlotGroups[slot];
			Magic magic = Magic._instances[slot];
			
			// cooltime
			if( null == magic || null == magic.consumeinfo )
			{
				// An empty slot also disables its button, so taps do not reach
				// OnConsumeSlotButtonTab for it. The gold and cash fee roots are hidden only here;
				// the filled branch leaves their scale unchanged.
				consumeSlotGroup._button.controlIsEnabled = false;
				consumeSlotGroup._cooltimePB.Value = 1.0f;
				consumeSlotGroup._iconPS.transform.localScale = Vector3.zero;
				consumeSlotGroup._goldFeeRoot.localScale = Vector3.zero;
				consumeSlotGroup._cashFeeRoot.localScale = Vector3.zero;
				consumeSlotGroup._readyPS.transform.localScale = Vector3.zero;
			}
			else
			{
				int itemId = magic.consumeinfo.curIteminfo._id;
				
				consumeSlotGroup._button.controlIsEnabled = true;
				
				// Magic.GetCoolTimeRate is static, so every filled consume slot shows the same
				// cooldown and shows its ready sprite at the same moment, once the rate reaches 1.
				consumeSlotGroup._cooltimePB.Value = Magic.GetCoolTimeRate();
				consumeSlotGroup._iconPS.transform.localScale = Vector3.one;
				consumeSlotGroup._iconPS.DoAnim(itemId.ToString());
				
				if( Magic.GetCoolTimeRate() >= 1.0f )
					consumeSlotGroup._readyPS.transform.localScale = Vector3.one;
				else
					consumeSlotGroup._readyPS.transform.localScale = Vector3.zero;
			}
		}
		
		//---------------------------------------------------------------------
		// 보스 체력
		//---------------------------------------------------------------------
		if( Stage._instance.curStageState == Stage.StageState.Boss )
		{
			// Only the first boss in the list drives the bar. If the list is empty during a boss
			// stage, the bars keep whatever scale they had.
			if( Mob._bossInstances.Count > 0 )
			{
				Mob bossMob = Mob._bossInstances[0];
				
				UIProgressBar activedPB;
				
				float bossHpRateForBar = bossMob.curHp / bossMob.hpMax;
				
				// Four bars each cover a quarter of the boss's health, highest quarter first. A
				// rate of 0.6 is above 0.50 but not above 0.75, so bar index 1 is shown.
				// _bossHpPBs needs at least four entries.
				if( bossHpRateForBar > 0.75f )
					activedPB = _bossHpPBs[0];
				else if( bossHpRateForBar > 0.50f )
					activedPB = _bossHpPBs[1];
				else if( bossHpRateForBar > 0.25f )
					activedPB = _bossHpPBs[2];
				else
					activedPB = _bossHpPBs[3];
				
				foreach( UIProgressBar pb in _bossHpPBs )
				{
					pb.transform.localScale = Vector3.zero;
				}
				
				_bossHpGroup.transform.localScale = Vector3.one;
				activedPB.transform.localScale = Vector3.one;
				
				// The bar shows the position inside its own quarter, scaled back to the 0–1 range:
				// for 0.6, 0.6 % 0.25 = 0.1, and times 4 gives 0.4.
				float value = bossMob.curHp / bossMob.hpMax;
				if( value > 0.999f )	// 바 하나만 사용한 경우는 1.0f 를 표시하기 때문에
					activedPB.Value = 1.0f;
				else
					activedPB.Value = ( value % 0.25f ) * 4.0f;
				
				// The goal health object is hidden while a boss bar is shown. The branches below
				// show it only in the Normal state and hide both objects in every other state.
				_goalHpGO.transform.localScale = Vector3.zero;
			}
		}
		else if( Stage._instance.curStageState == Stage.StageState.Normal )
		{
			_bossHpGroup.transform.localScale = Vector3.zero;
			_goalHpGO.transform.localScale = Vector3.one;
		}
		else
		{
			_bossHpGroup.transform.localScale = Vector3.zero;
			_goalHpGO.transform.localScale = Vector3.zero;
		}
		
		//---------------------------------------------------------------------
		// 재화
		//---------------------------------------------------------------------
		_curGoldSTH.Refresh(SaveData.GetGold());
		
		//---------------------------------------------------------------------
		// 버프
		//---------------------------------------------------------------------
		
		foreach( BuffSlotGroup buffSlotGroup in _buffSlotGroups )
		{
			// All buff slots are hidden every frame and then refilled, so a buff that expires
			// frees its slot on the next frame.
			buffSlotGroup._rootTM.localScale = Vector3.zero;
		}
		
		int usedSlotIndex = 0;
		// Active buffs are packed into slots from index 0 in BuffType order, not placed by buff
		// id: if only the second and fourth types are active, they land in slots 0 and 1. There
		// must be at least as many buff slots as buffs that can be active at once.
		for( int buffId = 0 ; buffId < (int)BuffManager.BuffType.Count ; ++buffId )
		{
			BuffManager.BuffType buffType = (BuffManager.BuffType)buffId;
			
			if( BuffManager._instance.IsBuffActived(buffType) )
			{
				BuffSlotGroup buffSlotGroup = _buffSlotGroups[usedSlotIndex];
				
				buffSlotGroup._rootTM.localScale = Vector3.one;
				buffSlotGroup._timerPB.Value = BuffManager._instance.GetTimeRate(buffType);
				buffSlotGroup._iconPS.DoAnim(buffType.ToString());
				
				usedSlotIndex++;
			}
		}
	}
	
	void OnConsumeSlot1ButtonTab()
	{
		OnConsumeSlotButtonTab( 0 );
	}
	void OnConsumeSlot2ButtonTab()
	{
		OnConsumeSlotButtonTab( 1 );
	}
	void OnConsumeSlot3ButtonTab()
	{
		OnConsumeSlotButtonTab( 2 );
	}
	
	void OnConsumeSlotButtonTab( int slot )
	{
		// The slot must have a Magic instance. Its Shot result selects one of four optional
		// feedback prefabs, which is instantiated with no parent. Any other result value spawns
		// nothing.
		Magic.ShotResult result = Magic._instances[slot].Shot();
		switch( result )
		{
		case Magic.ShotResult.Success:
			if( null != _consumeSuccessPrefab )
			{
				GameObject.Instantiate( _consumeSuccessPrefab );
			}
			break;
		case Magic.ShotResult.ItemIsNull:
			if( null != _consumeItemIsNullPrefab )
			{
				GameObject.Instantiate( _consumeItemIsNullPrefab );
			}
			break;
		case Magic.ShotResult.NotEnoughMoney:
			if( null != _consumeNotEnoughMoneyPrefab )
			{
				GameObject.Instantiate( _consumeNotEnoughMoneyPrefab );
			}
			break;
		case Magic.ShotResult.NotReady:
			if( null != _consumeNotReadyPrefab )
			{
				GameObject.Instantiate( _consumeNotReadyPrefab );
			}
			break;
		}
	}
	
	void OnPauseButtonTab()
	{
		// Assumes the current app state is an IngameState and forwards the pause tap to its
		// back-button handling.
		IngameState state = GameManager._instance.appStateMachine.CurState as IngameState;
		state.OnBackButton();
	}
}
