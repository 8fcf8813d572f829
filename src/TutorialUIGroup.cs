/*
 * Tutorial steps shown over the GUI. Each step's Next button performs a scripted tap on the real
 * shop or popup UI, opens the following step by id, and destroys itself. The static list of live
 * steps lets other code, such as the shop upgrade row, tell that a tutorial is active.
 */
using UnityEngine;
using System.Collections.Generic;

public class TutorialUIGroup : MonoBehaviour
{
    public enum NextAction : int 
	{
		Null = 0,
		
		Weapon1002_OnTab,
		BuyButton_OnTab,
		PopupUIYesButton_OnTab,
		Help2Button_OnTab,
		Help2NextButton_OnTab,
		Help3CloseButton_OnTab,
		UpgradeButton1_OnTab,
		ConsumeCategoryButton_OnTab,
		Consume3001_OnTab,
		ConsumeSlot1Button_OnTab,
		CatleCategoryButton_OnTab,
	}
	
	public static List<TutorialUIGroup>		_instances = new List<TutorialUIGroup>();

	public string				_nextTutorialId;
	public UIButton				_nextButton;
	public NextAction			_nextAction;
	
	protected bool				_destroyReserved;
	
	public static void CreateTutorial(string tutorialId)
	{
		string tutorialPathName = "Tutorial/" + tutorialId;
		
		GameObject originalGameObject = (GameObject)Resources.Load(tutorialPathName, typeof(GameObject));
		GameObject newGameObject = (GameObject)Object.Instantiate(originalGameObject);
		
		// Reparenting keeps the world transform, so the prefab's local position, scale and
		// rotation are copied back to place the step relative to the GUI camera.
		newGameObject.transform.parent = GUICamera._instance.transform;
		newGameObject.transform.localPosition = originalGameObject.transform.localPosition;
		newGameObject.transform.localScale = originalGameObject.transform.localScale;
		newGameObject.transform.localRotation = originalGameObject.transform.localRotation;
	}
	
	private void Awake()
	{
		_instances.Add(this);
		
		_nextButton.scriptWithMethodToInvoke = this;
		_nextButton.methodToInvoke = "NextButton_OnTab";
	}
	
	private void OnDestroy()
	{
		_instances.Remove(this);
	}
	
	private void NextButton_OnTab()
	{
		// Unwiring the button first keeps a second tap from repeating the action before the object
		// is destroyed.
		_nextButton.scriptWithMethodToInvoke = null;
		_nextButton.methodToInvoke = string.Empty;
		
		switch(_nextAction)
		{
		case NextAction.Weapon1002_OnTab:
			// Sends OnTab to the first shop list item with id 1002, as if the player tapped it;
			// with no match, nothing happens.
			foreach(ShopListItemHelper iter in ShopListItemHelper._instances)
			{
				if(iter._iteminfo._id != 1002)continue;
				
				iter.SendMessage("OnTab");
				break;
			}
			break;
		case NextAction.BuyButton_OnTab:
			ShopUIGroup._instance.SendMessage("OnBuyButtonTab");
			break;
		case NextAction.PopupUIYesButton_OnTab:
			PopupUIGroup._instance.OnYesButtonTab();
			break;
		case NextAction.Help2Button_OnTab:
			ShopUIGroup._instance.SendMessage("OnHelp2ButtonTab");
			break;
		case NextAction.Help2NextButton_OnTab:
			HelpUIGroup._instacnes[2].SendMessage("NextButton_OnTab");
			break;
		case NextAction.Help3CloseButton_OnTab:
			HelpUIGroup._instacnes[3].SendMessage("CloseButton_OnTab");
			break;
		case NextAction.UpgradeButton1_OnTab:
			ShopUIGroup._instance._upgradeGroups[0].SendMessage("OnUpgradeButtonTab");
			break;
		case NextAction.ConsumeCategoryButton_OnTab:
			// The radio button is set before the handler message is sent, so the consumables
			// category is already selected when it runs.
			ShopUIGroup._instance._consumeRadioBtn.Value = true;
            ShopUIGroup._instance.SendMessage("OnCategoryRadioBtnTab");
			break;
		case NextAction.Consume3001_OnTab:
			foreach(ShopListItemHelper iter in ShopListItemHelper._instances)
			{
				if(iter._iteminfo._id != 3001)continue;
                
				iter.SendMessage("OnTab");
				break;
			}
			break;
		case NextAction.ConsumeSlot1Button_OnTab:
			ShopUIGroup._instance.SendMessage("OnConsumeSlot1ButtonTab");
			break;
		case NextAction.CatleCategoryButton_OnTab:
			ShopUIGroup._instance._castleRadioBtn.Value = true;
			ShopUIGroup._instance.SendMessage("OnCategoryRadioBtnTab");
			break;
		}
		
		// An empty _nextTutorialId ends the chain. Otherwise the next step is created before this
		// one is destroyed, so the tutorial list never becomes empty between steps.
		if(_nextTutorialId.Length > 0)
		{
			CreateTutorial(_nextTutorialId);
		}

		Destroy(gameObject);
	}
}
