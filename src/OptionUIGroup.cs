/*
 * Options screen. Awake binds every button by method name, and the toggle handlers flip settings
 * in SaveData and then call Refresh to redraw each toggle and its sprite. Start shows _cheatTM
 * only when the game cheat setting is on. Update rewrites a debug text with the stage and currency
 * values every frame.
 */
using UnityEngine;

public class OptionUIGroup : MonoBehaviour
{
	/// <summary>
	/// Set in Start. OnEnable refreshes the toggles only after that, so on later re-enables the
	/// toggles show settings changed elsewhere.
	/// </summary>
	protected bool _started = false;
	
	public UIButton _clearDataButton = null;
	public UIButton _goldButton = null;
	public UIButton _cashButton = null;
	
	public UIButton _stageUpButton = null;
	public UIButton _stageDownButton = null;
	
	public UIButton _backButton = null;
	
	public SpriteTextHelper _debugSTH = null;
	
	public UIStateToggleBtn _bgmButton = null;
	public UIStateToggleBtn _sfxButton = null;
	public UIStateToggleBtn _vibrateButton = null;
	public UIStateToggleBtn _pushButton = null;
	
	public PackedSprite _bgmPS = null;
	public PackedSprite _sfxPS = null;
	public PackedSprite _vibratePS = null;
	public PackedSprite _pushPS = null;

	public Transform _cheatTM = null;
	
	public void Awake()
	{
		_clearDataButton.scriptWithMethodToInvoke = this;
		_clearDataButton.methodToInvoke = "ClearDataButton_OnTab";
		
		_goldButton.scriptWithMethodToInvoke = this;
		_goldButton.methodToInvoke = "GoldButton_OnTab";
		
		_cashButton.scriptWithMethodToInvoke = this;
		_cashButton.methodToInvoke = "CashButton_OnTab";
		
		_stageUpButton.scriptWithMethodToInvoke = this;
		_stageUpButton.methodToInvoke = "StageUpButton_OnTab";
		
		_stageDownButton.scriptWithMethodToInvoke = this;
		_stageDownButton.methodToInvoke = "StageDownButton_OnTab";
		
		_backButton.scriptWithMethodToInvoke = this;
		_backButton.methodToInvoke = "BackButton_OnTab";
		
		_bgmButton.scriptWithMethodToInvoke = this;
		_bgmButton.methodToInvoke = "BgmButton_OnTab";
		
		_sfxButton.scriptWithMethodToInvoke = this;
		_sfxButton.methodToInvoke = "SfxButton_OnTab";
		
		_vibrateButton.scriptWithMethodToInvoke = this;
		_vibrateButton.methodToInvoke = "VibrateButton_OnTab";
		
		_pushButton.scriptWithMethodToInvoke = this;
		_pushButton.methodToInvoke = "PushButton_OnTab";
	}
	
	void OnEnable()
	{
		if( Application.isPlaying && _started )
			Refresh();
	}
	
	void ClearDataButton_OnTab()
	{
		SaveData.Clear();
		Armor._instance.Reset();
		Castle._instance.Reset();
	}
	
	void GoldButton_OnTab()
	{
		// Cheat grants: this button passes 100000 as the first amount with the CHEAT tag, and the
		// cash button passes it as the third.
		UpdateVCSeq._instance.Begin( 100000, "CHEAT", 0, string.Empty );
	}
	void CashButton_OnTab()
	{
		UpdateVCSeq._instance.Begin( 0, string.Empty, 100000, "CHEAT" );
	}
	
	void StageUpButton_OnTab()
	{
		SaveData.SetCurStage( SaveData.GetCurStage()+1 );
		Stage._instance.curStageIndex = SaveData.GetCurStage();
		
		// Moving the stage past the next champion stage marks that stage won: at stage 5 with
		// champion stage 5, the new stage 6 triggers VictoryChampionStage.
		if( SaveData.GetNextChampionStage() < SaveData.GetCurStage() )
		{
			SaveData.VictoryChampionStage();
		}
		
		Castle._instance.Reset();
	}
	void StageDownButton_OnTab()
	{
		// This tap never lowers the stage below 1; at stage 1 it does nothing.
		if( SaveData.GetCurStage() < 2 )
			return;
		
		SaveData.SetCurStage( SaveData.GetCurStage()-1 );
		Stage._instance.curStageIndex = SaveData.GetCurStage();
		
		Castle._instance.Reset();
	}
	
	void BgmButton_OnTab()
	{
		if(  SaveData.GetBgmEnabled() )
		{
			SaveData.SetBgmEnabled( false );
		}
		else
		{
			SaveData.SetBgmEnabled( true );
		}
		Refresh();
		
		// Existing audio sources are refreshed so the new setting takes effect at once.
		foreach( AudioSourceHelper audioSourceHelper in AudioSourceHelper._instances )
		{
			audioSourceHelper.Refresh();
		}
	}
	void SfxButton_OnTab()
	{
		if(  SaveData.GetSfxEnabled() )
		{
			SaveData.SetSfxEnabled( false );
		}
		else
		{
			SaveData.SetSfxEnabled( true );
		}
		Refresh();
		
		foreach( AudioSourceHelper audioSourceHelper in AudioSourceHelper._instances )
		{
			audioSourceHelper.Refresh();
		}
	}
	void VibrateButton_OnTab()
	{
		if( SaveData.GetVibrateEnabled() )
		{
			SaveData.SetVibrateEnabled( false );
		}
		else
		{
			SaveData.SetVibrateEnabled( true );
			// Vibrates once, only when vibration is being turned on.
			iPhoneUtils.Vibrate();
		}
		Refresh();
	}
	
	void PushButton_OnTab()
	{
		// Push is toggled only when the enabled flag is set; otherwise the tap only redraws.
		if( Setting.instance.GetBoolValue("/setting/ralratia/enabled") )
		{
			if( UnityToAndroid.isUserAcceptC2dm() )
			{
				Debug.Log( "setUserAcceptC2dm false" );
				UnityToAndroid.setUserAcceptC2dm( false );
			}
			else
			{
				Debug.Log( "setUserAcceptC2dm true" );
				UnityToAndroid.setUserAcceptC2dm( true );
			}
		}
		
		Refresh();
	}
	
	void BackButton_OnTab()
	{
		GameManager._instance.appStateMachine.ChangeStateByID( GameManager.AppStateID.MAINMENU );
	}
	
	void Refresh()
	{
		// Toggle state and sprite frame 0 mean enabled, and 1 means disabled.
		_bgmButton.SetToggleState( SaveData.GetBgmEnabled() ? 0 : 1 );
		_bgmPS.DoAnim( SaveData.GetBgmEnabled() ? 0 : 1 );

		_sfxButton.SetToggleState( SaveData.GetSfxEnabled() ? 0 : 1 );
		_sfxPS.DoAnim( SaveData.GetSfxEnabled() ? 0 : 1 );

		_vibrateButton.SetToggleState( SaveData.GetVibrateEnabled() ? 0 : 1 );
		_vibratePS.DoAnim( SaveData.GetVibrateEnabled() ? 0 : 1 );
		
		if( Setting.instance.GetBoolValue("/setting/ralratia/enabled") )
		{
			_pushButton.SetToggleState( UnityToAndroid.isUserAcceptC2dm() ? 0 : 1 );
			_pushPS.DoAnim( UnityToAndroid.isUserAcceptC2dm() ? 0 : 1 );
		}
		else
		{
			// Without the flag, the push toggle always shows state 0.
			_pushButton.SetToggleState( 0 );
			_pushPS.DoAnim( 0 );
		}
	}
	
	void Start()
	{
		_started = true;
		
		// _cheatTM is hidden by zero scale unless the cheat setting is on.
		_cheatTM.localScale = Setting.instance.GetBoolValue("/setting/game/cheat") ? Vector3.one : Vector3.zero;
	}
	
	void Update()
	{
		// Rebuilt from SaveData every frame.
		string debugText = string.Empty;
		
		debugText += string.Format( "CurState={0}, NextChampionStage={1}\n",
			SaveData.GetCurStage(), SaveData.GetNextChampionStage() );
		
		debugText += string.Format( "Gold={0}, Cash={1}\n",
			SaveData.GetGold(), SaveData.GetCash() );
		
		_debugSTH.Refresh( debugText );
	}
}
