/*
 * Runs the purchase screen. Awake binds the close, purchase, ad and navigation buttons to handlers
 * by name, and Update refreshes the gold and cash readouts every frame. A purchase tap reads the
 * item's market id, amounts and price from settings, then starts the purchase in a way chosen by
 * the build's version name. The close button goes to the back handling of whichever in-game or
 * shop state is current, so this screen works from either.
 */
using UnityEngine;

public class IapUIGroup : MonoBehaviour
{
	public UIButton _closeButton = null;
	
	[System.Serializable]
	public class IapButton
	{
		public UIButton _button = null;
		/// <summary>
		/// Key into the settings tree: the purchase handler reads the id, gold, cash and price
		/// entries under /setting/iap/ followed by this key.
		/// </summary>
		public string _iapId = null;
	}
	
	public IapButton[] _iapButtons = null;
	
	public UIButton _adButton = null;
	public UIButton _goGoldIapButton = null;
	public UIButton _goCashIapButton = null;
	public UIButton _goCPIButtun = null;
	
	public SpriteTextHelper _goldSTH = null;
	public SpriteTextHelper _cashSTH = null;
	
	void Awake()
	{
		_closeButton.scriptWithMethodToInvoke = this;
		_closeButton.methodToInvoke = "CloseButton_OnTab";
		
		for( int iapIndex = 0 ; iapIndex < _iapButtons.Length ; ++iapIndex )
		{
			IapButton iapButton = _iapButtons[iapIndex];
			
			iapButton._button.scriptWithMethodToInvoke = this;
			// Purchase button i is bound to Iap{i}Button_OnTab; handlers exist for indices 0 to 7.
			iapButton._button.methodToInvoke = string.Format("Iap{0}Button_OnTab", iapIndex);
		}
	
	
		_adButton.scriptWithMethodToInvoke = this;
		_adButton.methodToInvoke = "AdButton_OnTab";
		
		// The navigation and offer buttons are optional and are wired only when assigned.
		if( null != _goGoldIapButton )
		{
			_goGoldIapButton.scriptWithMethodToInvoke = this;
			_goGoldIapButton.methodToInvoke = "GoGoldIapButton_OnTab";
		}
		
		if( null != _goCashIapButton )
		{
			_goCashIapButton.scriptWithMethodToInvoke = this;
			_goCashIapButton.methodToInvoke = "GoCashIapButton_OnTab";
		}
		
		if( null != _goCPIButtun )
		{
			_goCPIButtun.scriptWithMethodToInvoke = this;
			_goCPIButtun.methodToInvoke = "GoCPIButton_OnTab";
			
			if( Setting.instance.GetBoolValue("/setting/ralratia/enabled") )
			{
				// The offer button is shown only when the enabled flag is set and the Android
				// bridge reports its offerwall enabled; otherwise it is hidden by zero scale.
				_goCPIButtun.transform.localScale = UnityToAndroid.getOfferwallEnabled() ? Vector3.one : Vector3.zero;
			}
			else
			{
				_goCPIButtun.transform.localScale = Vector3.zero;
			}
		}
	}
	
	void Update()
	{
		_goldSTH.Refresh(SaveData.GetGold());
		_cashSTH.Refresh(SaveData.GetCash());
	}
	
	void CloseButton_OnTab()
	{
		// In any state other than in-game or shop, the close tap does nothing.
		if( GameManager._instance.appStateMachine.GetCurStateID() == GameManager.AppStateID.INGAME )
		{
			IngameState state = GameManager._instance.appStateMachine.CurState as IngameState;
			state.OnBackButton();
		}
		else if( GameManager._instance.appStateMachine.GetCurStateID() == GameManager.AppStateID.SHOP )
		{
			ShopState state = GameManager._instance.appStateMachine.CurState as ShopState;
			state.OnBackButton();
		}
	}
	
	void IapButton_OnTab( int index )
	{
		Debug.Log( "IapButton_OnTab iapId=" + _iapButtons[index]._iapId );
		
		// The chosen id is recorded on the game manager before any purchase branch runs.
		GameManager._instance.curIapID = _iapButtons[index]._iapId;
		string marketID = Setting.instance.GetStringValue( "/setting/iap/" + _iapButtons[index]._iapId + "/id" );
		int gold = Setting.instance.GetIntValue( "/setting/iap/" + _iapButtons[index]._iapId + "/gold" );
		int cash = Setting.instance.GetIntValue( "/setting/iap/" + _iapButtons[index]._iapId + "/cash" );
		// The configured price is stored as a double and is rounded to a whole number here.
		int price = Mathf.RoundToInt((float)Setting.instance.GetDoubleValue( "/setting/iap/" + _iapButtons[index]._iapId + "/price" ));
		
		switch( Setting.instance.GetStringValue( "/setting/version_name" ) )
		{
		case "GOOGLEFREE":
		case "GOOGLEFREE_QA":
			// The first argument is 0 for a pack that grants cash and 1 otherwise. The amount
			// passed is gold when gold is positive, else cash: gold 0 and cash 50 gives kind 0 and
			// amount 50.
			BuyAndroidSeq._instance.Begin(cash>0?0:1, _iapButtons[index]._iapId, marketID, price, gold>0?gold:cash );
		break;
		
		case "SKTFREE":
		case "SKTFREE_QA":
		case "SKTPAID":
		case "SKTPAID_QA":
		{
			string msg;
			
			if( cash > 0 )
				msg = string.Format( StringTable._instance.GetItem(StringTable.StringId.POPUP_MESSAGE_CHARGECHECK_STAR), cash, price );
			else
				msg = string.Format( StringTable._instance.GetItem(StringTable.StringId.POPUP_MESSAGE_CHARGECHECK_GOLD), gold, price );
			
			// These builds ask for confirmation first. The message is formatted with the amount
			// and price, Yes starts the same purchase, and No runs nothing.
			PopupUIGroup.PopupArgs popupArgs = new PopupUIGroup.PopupArgs(){funcYes=delegate(){
				BuyAndroidSeq._instance.Begin(cash>0?0:1, _iapButtons[index]._iapId, marketID, price, gold>0?gold:cash );
			},funcNo=delegate(){
			},stringIdTitle=StringTable.StringId.POPUP_TITLE_CHARGECHECK, stringMessage=msg};
			PopupUIGroup._instance.Begin(popupArgs);
		}
		break;
		
		case "IOSFREE":
		case "IOSFREE_QA":
			// These builds pass the id straight to the iOS listener's purchase-complete callback
			// instead of starting a market purchase here.
			RalratiaiOSListener.instance.OnPurchasesComplete(_iapButtons[index]._iapId);
		break;
		
		default:
			// Unlisted version names take the same direct purchase path as the first group.
			BuyAndroidSeq._instance.Begin(cash>0?0:1, _iapButtons[index]._iapId, marketID, price, gold>0?gold:cash );
		break;
		}
	}
	
	void Iap0Button_OnTab()	{	IapButton_OnTab( 0 );	}
	void Iap1Button_OnTab()	{	IapButton_OnTab( 1 );	}
	void Iap2Button_OnTab()	{	IapButton_OnTab( 2 );	}
	void Iap3Button_OnTab()	{	IapButton_OnTab( 3 );	}
	void Iap4Button_OnTab()	{	IapButton_OnTab( 4 );	}
	void Iap5Button_OnTab()	{	IapButton_OnTab( 5 );	}
	void Iap6Button_OnTab()	{	IapButton_OnTab( 6 );	}
	void Iap7Button_OnTab()	{	IapButton_OnTab( 7 );	}
	
	void AdButton_OnTab()
	{
		Debug.Log( "AdButton_OnTab" );
	}
	
	void GoGoldIapButton_OnTab()
	{
		ShopState state = GameManager._instance.appStateMachine.CurState as ShopState;
		state.ChangeSubstate( ShopState.SubstateId.GoldIap );
	}
	
	void GoCashIapButton_OnTab()
	{
		ShopState state = GameManager._instance.appStateMachine.CurState as ShopState;
		state.ChangeSubstate( ShopState.SubstateId.CashIap );
	}
	void GoCPIButton_OnTab()
	{
		// The offerwall opens only on Android and only while the enabled flag is set.
		if( Application.platform != RuntimePlatform.Android)
			return;
		
		if( Setting.instance.GetBoolValue("/setting/ralratia/enabled") )
		{
			UnityToAndroid.ShowOfferScreen();
		}
	}
}
