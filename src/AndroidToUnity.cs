/*
 * Receives callbacks that the Android layer sends by method name, and turns a JSON reward payload
 * into currency totals. onGetGift stores the raw payload for Initializer to poll. It sums the
 * "VC1" entries into cash and the "VC2" entries into gold, then picks one of three popups by which
 * totals are positive. Closing the popup starts the grant through UpdateVCSeq, with the hidden
 * attendance start queued for when it succeeds. A failure or an empty reward skips straight to
 * that start.
 */
using UnityEngine;
using System.Collections;

public class AndroidToUnity : MonoBehaviour
{
	/// <summary>
	/// Set by the last Awake to run; DontDestroyOnLoad keeps this object, and so its name-based
	/// callbacks, alive across scene loads.
	/// </summary>
	public static AndroidToUnity _instance;

	public bool CPIResultOK;
	public string CPI;

	void Awake()
	{
		_instance = this;
		DontDestroyOnLoad(gameObject);
	}

	public void onGetGift(string arg)
	{
		Debug.Log("onGetGift JSON Data : \"" + arg);

        // Flagged before parsing, so even a payload that fails to parse still reaches
        // Initializer's per-frame check.
        CPIResultOK = true;
        CPI = arg;

        int goldDelta = 0;
        int cashDelta = 0;
        if (arg.Length > 0)
        {
            try
            {
                // Expects an object with a "gift" array; a wrong shape throws here or in the loop
                // and is caught below, keeping whatever sums were reached before the throw.
                Hashtable hashReturn = (Hashtable)MiniJSON.jsonDecode(arg);
                ArrayList arrayGift = (ArrayList)hashReturn["gift"];

                foreach (object obj in arrayGift)
                {
                    Hashtable hash = (Hashtable)obj;

                    if (false == hash.ContainsKey("name") || false == hash.ContainsKey("value"))
                        continue;

                    string name = hash["name"].ToString();
                    int value;
                    // A non-numeric value leaves value at 0, so that entry adds nothing.
                    int.TryParse(hash["value"].ToString(), out value);

                    // Example: [{name:VC1,value:30},{name:VC2,value:100}] gives cashDelta 30 and
                    // goldDelta 100, which takes the gold-and-cash popup.
                    if (name.Equals("VC1"))
                    {
                        cashDelta += value;
                    }
                    else if (name.Equals("VC2"))
                    {
                        goldDelta += value;
                    }
                }
            }
            catch (System.Exception e)
            {
                Debug.LogError(e.ToString());
            }
        }

        // 선물 받았다는 메세지를 뿌려준다.
        if (goldDelta > 0 && cashDelta > 0)
        {
            string message = string.Format(StringTable._instance.GetItem(StringTable.StringId.POPUP_MESSAGE_CPI_GOLD_AND_CASH), goldDelta, cashDelta);

            PopupUIGroup.PopupArgs popupArgs = new PopupUIGroup.PopupArgs{
                funcClose = delegate {
                    UpdateVCSeq._instance.succeededEvent += WeekEventManager.instance.Attend_HiddenStart;
                    // goldDelta and cashDelta are captured by the delegate and both passed to
                    // Begin as they are, whichever popup was chosen.
                    UpdateVCSeq._instance.Begin(goldDelta, "CPI_REWARD", cashDelta, "CPI_REWARD");},
                stringIdTitle = StringTable.StringId.POPUP_TITLE_CPI_GOLD_AND_CASH,
                stringMessage = message
            };

            PopupUIGroup._instance.Begin(popupArgs);
        }
        else if (goldDelta > 0)
        {
            string message = string.Format(StringTable._instance.GetItem(StringTable.StringId.POPUP_MESSAGE_CPI_GOLD), goldDelta);

            PopupUIGroup.PopupArgs popupArgs = new PopupUIGroup.PopupArgs
            {
                funcClose = delegate
                {
                    UpdateVCSeq._instance.succeededEvent += WeekEventManager.instance.Attend_HiddenStart;
                    UpdateVCSeq._instance.Begin(goldDelta, "CPI_REWARD", cashDelta, "CPI_REWARD");},
                stringIdTitle = StringTable.StringId.POPUP_TITLE_CPI_GOLD,
                stringMessage = message
            };

            PopupUIGroup._instance.Begin(popupArgs);
        }
        else if (cashDelta > 0)
        {
            string message = string.Format(StringTable._instance.GetItem(StringTable.StringId.POPUP_MESSAGE_CPI_CASH), cashDelta) ;

            PopupUIGroup.PopupArgs popupArgs = new PopupUIGroup.PopupArgs
            {
                funcClose = delegate
                {
                    UpdateVCSeq._instance.succeededEvent += WeekEventManager.instance.Attend_HiddenStart;
                    UpdateVCSeq._instance.Begin(goldDelta, "CPI_REWARD", cashDelta, "CPI_REWARD");},
                stringIdTitle = StringTable.StringId.POPUP_TITLE_CPI_CASH,
                stringMessage = message
            };

            PopupUIGroup._instance.Begin(popupArgs);
        }
		else
		{
			// No positive total: close any open popup and start the hidden attendance at once, the
			// same as onGetGiftFailed does.
			PopupUIGroup._instance.End();
			WeekEventManager.instance.Attend_HiddenStart();
		}
	}

	public void onGetGiftFailed(string arg)
	{
		Debug.Log("onGetGiftFailed arg : \"" + arg);
		PopupUIGroup._instance.End();
		WeekEventManager.instance.Attend_HiddenStart();
	}

	void RalratiaLiveOnEvent(string arg)
	{
		Debug.Log("RalratiaLiveOnEvent arg : \"" + arg);

        // The pref defaults to true, so the first event ever logs sign-up; it is cleared before
        // logging so later events skip it.
        if (PlayerPrefsX.GetBool("FIRST_LIVE_LOGIN", true))
        {
            PlayerPrefsX.SetBool("FIRST_LIVE_LOGIN", false);
            FlurryLogger.On_SIGN_UP_LIVE();
        }
	}

	void onGameResume(string arg)
	{
		Debug.Log("onGameResume arg : \"" + arg);
	}
}
