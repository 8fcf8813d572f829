/*
 * Static bridge that forwards game requests to the current Android activity. Each method checks
 * the platform cached by the static constructor and fetches UnityPlayer.currentActivity. It then
 * invokes the Java method of the same name, except GetOfferwallEnabled and the show/hide pairs,
 * and disposes both Java handles when the using blocks end. Off Android every call does nothing,
 * and getters return fixed fallbacks: "0" for the phone number and ids, null for the MAC address,
 * language and byte arrays, false for flags and 0 for login state. setUnityListerner has to run
 * first so Java knows which object receives callbacks.
 */
using UnityEngine;

public class UnityToAndroid
{
	/// <summary>
	/// Read once when the class is first used; every method compares against it rather than
	/// querying the platform again.
	/// </summary>
	private static RuntimePlatform _platform;
	
	static UnityToAndroid()
	{	
		_platform = Application.platform;
	}
	
	/// <summary>
	/// Only the name string crosses to Java, so the listener object has to keep that name and stay
	/// loaded for callbacks to arrive.
	/// </summary>
	public static void setUnityListerner(GameObject listener)
	{
		if(_platform == RuntimePlatform.Android)
		{
			// Nothing is cached: each call looks up the activity again and releases its Java
			// references on exit.
			using(AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using(AndroidJavaObject CMActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					CMActivity.Call("setUnityListerner", listener.name);
				}
			}
		}	
	}
	
	public static string getPhoneNumber()
	{
		if(_platform == RuntimePlatform.Android)
		{
			using(AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using(AndroidJavaObject CMActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					// Call<string> converts the Java string result; the using blocks still dispose
					// both handles after the return.
					return CMActivity.Call<string>("getPhoneNumber");
				}
			}
		}
		
		// The fallback is the string "0", not null, so a null check cannot tell a missing value
		// here.
		return "0";
	}
	
	public static string getUUID()
	{
		if(_platform == RuntimePlatform.Android)
		{
			using(AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using(AndroidJavaObject CMActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					return CMActivity.Call<string>("getUUID");
				}
			}
		}
		
		return "0";
	}
	
	public static string getUDID()
	{
		if(_platform == RuntimePlatform.Android)
		{
			using(AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using(AndroidJavaObject CMActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					return CMActivity.Call<string>("getUDID");
				}
			}
		}
		
		return "0";
	}
	
	public static string getMacAddress()
	{
		if(_platform == RuntimePlatform.Android)
		{
			using(AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using(AndroidJavaObject CMActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					return CMActivity.Call<string>("getMacAddress");
				}
			}
		}
		
		// Unlike the id getters, this fallback is null and needs a null check.
		return null;
	}

	public static string getLanguage()
	{
		if(_platform == RuntimePlatform.Android)
		{
			using(AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using(AndroidJavaObject CMActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					return CMActivity.Call<string>("getLanguage");
				}
			}
		}
		
		return null;
	}

	/// <summary>
	/// show chooses showNewsBanner, otherwise hideNewsBanner; both receive the same id.
	/// </summary>
	public static void showNewsBanner(bool show, int adressid)
	{
		if(_platform == RuntimePlatform.Android)
		{
			using(AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using(AndroidJavaObject CMActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					if(show)
						CMActivity.Call("showNewsBanner", adressid);
					else
						CMActivity.Call("hideNewsBanner", adressid);
						
				}
			}
		}
	}
	
	/// <summary>
	/// Clears every banner, with no id needed.
	/// </summary>
	public static void hideAllNewsBanner()
	{
		if(_platform == RuntimePlatform.Android)
		{
			using(AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using(AndroidJavaObject CMActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					CMActivity.Call("hideAllNewsBanner");
				}
			}
		}	
	}

	public static bool isUserAcceptC2dm()
	{
		if(_platform == RuntimePlatform.Android)
		{
			using(AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using(AndroidJavaObject CMActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					// Call<bool> requires the Java method to return a boolean.
					return CMActivity.Call<bool>("isUserAcceptC2dm");
				}
			}
		}
		
		// Off Android, acceptance reads as false.
		return false;
	}

	public static void setUserAcceptC2dm(bool isAccept)
	{
		if(_platform == RuntimePlatform.Android)
		{
			using(AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using(AndroidJavaObject CMActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					// Forwards the user's choice; reading it back goes through isUserAcceptC2dm.
					CMActivity.Call("setUserAcceptC2dm", isAccept);
				}
			}
		}	
	}

	/// <summary>
	/// Off Android nothing happens, so the game keeps running in the editor.
	/// </summary>
	public static void GameExit()
	{
		if(_platform == RuntimePlatform.Android)
		{
			using(AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using(AndroidJavaObject CMActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					CMActivity.Call("GameExit");
				}
			}
		}
	}
	
	/// <summary>
	/// All six values go to Java in this order. AndroidJavaObject.Call matches the Java method by
	/// name and by argument types (int, four strings, int), so changing a parameter type here needs
	/// the same change on the Java side.
	/// </summary>
	public static void setLocalPushNotification(int iPushID, string strTitle, string strSender, string strMessage, string strCallBackURL, int iSeconds)
	{
		if(_platform == RuntimePlatform.Android)
		{
			using(AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using(AndroidJavaObject CMActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					CMActivity.Call("setLocalPushNotification", iPushID, strTitle, strSender, strMessage, strCallBackURL, iSeconds);
				}
			}
		}
	}
	
	/// <summary>
	/// Takes the iPushID given to setLocalPushNotification.
	/// </summary>
	public static void cancelLocalPushNotification(int iPushID)
	{
		if(_platform == RuntimePlatform.Android)
		{
			using(AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using(AndroidJavaObject CMActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					CMActivity.Call("cancelLocalPushNotification", iPushID);
				}
			}
		}
	}
 
 
	public static void showOfferButton(bool bShow)
	{
		// Same platform guard as the other methods, written as an early return.
		if(_platform != RuntimePlatform.Android)
			return;

		using(AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using(AndroidJavaObject CMActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				// true calls showOfferButton, false calls hideOfferButton.
				if(bShow)
					CMActivity.Call("showOfferButton");
				else
					CMActivity.Call("hideOfferButton");
			}
		}
	}
	
	public static void ShowOfferScreen()
	{
		if(_platform != RuntimePlatform.Android)
			return;

		using(AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using(AndroidJavaObject CMActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				CMActivity.Call("ShowOfferScreen");
			}
		}
	}
	
	/// <summary>
	/// Fire-and-forget: no value comes back from this call.
	/// </summary>
	public static void requestRalratiaGift()
	{
		if(_platform == RuntimePlatform.Android)
		{
			using(AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using(AndroidJavaObject CMActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					CMActivity.Call("requestRalratiaGift");
				}
			}
		}
	}
	
	public static bool getOfferwallEnabled()
	{
		if(_platform == RuntimePlatform.Android)
		{
			using(AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using(AndroidJavaObject CMActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					// The Java name is capitalized here, unlike the C# method, and the lookup uses
					// the exact string.
					return CMActivity.Call<bool>("GetOfferwallEnabled");
				}
			}
		}
		
		return false;
	}

	public static byte[] getRalratiaLiveID()
	{
		if(_platform == RuntimePlatform.Android)
		{
			using(AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using(AndroidJavaObject CMActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					// The byte array is returned as Java gives it, with no decoding here; it is
					// null off Android.
					return CMActivity.Call<byte[]>("getRalratiaLiveID");
				}
			}
		}
		
		return null;
	}

	public static byte[] getRalratiaLivePW()
	{
		if(_platform == RuntimePlatform.Android)
		{
			using(AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using(AndroidJavaObject CMActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					return CMActivity.Call<byte[]>("getRalratiaLivePW");
				}
			}
		}
		
		return null;
	}

	
	public static int isRalratiaLiveLogined()
	{
		if(_platform == RuntimePlatform.Android)
		{
			using(AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using(AndroidJavaObject CMActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					// Passes Java's int through unchanged; off Android it is 0.
					return CMActivity.Call<int>("isRalratiaLiveLogined");
				}
			}
		}
		
		return 0;		
	}
	
	public static void requestRalratiaLiveLogin()
	{
		if(_platform == RuntimePlatform.Android)
		{
			using(AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using(AndroidJavaObject CMActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					// No result is returned from this call.
					CMActivity.Call("requestRalratiaLiveLogin");
				}
			}
		}
	}
	
	public static void requestRalratiaLiveOpen(GameObject listener)
	{
		if(_platform == RuntimePlatform.Android)
		{
			using(AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using(AndroidJavaObject CMActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					CMActivity.Call("requestRalratiaLiveOpen");
				}
			}
		}	
	}

	public static void showRalratiaLiveButton(bool bShow)
	{
		if(_platform != RuntimePlatform.Android)
			return;

		using(AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using(AndroidJavaObject CMActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				// true shows the service button, false hides it.
				if(bShow)
					CMActivity.Call("showRalratiaLive");
				else
					CMActivity.Call("hideRalratiaLive");
			}
		}
	}

}
