/*
 * One page of a help sequence inside the shop. The prev, next and close buttons move the shop
 * state to configured substates, and each page registers itself in a static dictionary under its
 * page index.
 */
using UnityEngine;

public class HelpUIGroup : MonoBehaviour
{
	/// <summary>
	/// A later page with the same _pageIndex replaces the earlier entry.
	/// </summary>
	public static System.Collections.Generic.Dictionary< int, HelpUIGroup > _instacnes = new System.Collections.Generic.Dictionary<int, HelpUIGroup>();
	
	public int _pageIndex = 0;
	
	public UIButton _prevButton = null;
	public ShopState.SubstateId _prevShopSubstate;
	
	public UIButton _nextButton = null;
	public ShopState.SubstateId _nextShopSubstate;
	
	public UIButton _closeButton = null;
	
	void Awake()
	{
		_instacnes[ _pageIndex ] = this;
		
		_prevButton.scriptWithMethodToInvoke = this;
		_prevButton.methodToInvoke = "PrevButton_OnTab";
		
		_nextButton.scriptWithMethodToInvoke = this;
		_nextButton.methodToInvoke = "NextButton_OnTab";
		
		_closeButton.scriptWithMethodToInvoke = this;
		_closeButton.methodToInvoke = "CloseButton_OnTab";
	}
	
	void PrevButton_OnTab()
	{
		// All three handlers assume the shop state is the current app state.
		ShopState state = GameManager._instance.appStateMachine.CurState as ShopState;
		state.ChangeSubstate( _prevShopSubstate );
	}
	
	void NextButton_OnTab()
	{
		ShopState state = GameManager._instance.appStateMachine.CurState as ShopState;
		state.ChangeSubstate( _nextShopSubstate );
	}
	
	void CloseButton_OnTab()
	{
		ShopState state = GameManager._instance.appStateMachine.CurState as ShopState;
		state.ChangeSubstate( ShopState.SubstateId.Main );
	}
}
