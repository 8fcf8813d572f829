/*
 * Wraps calls from C# into Java code on Android through Unity's AndroidJavaClass and
 * AndroidJavaObject, using the Unity player's current activity. It exposes the app's files
 * directory, an image picker, a file writer, and a nested SKT group of purchase calls on the
 * activity. Every call checks the platform first and returns a fixed fallback elsewhere, so
 * callers can use it off Android.
 */
using UnityEngine;

public class CocoaBinding
{
	/// <summary>
	/// Cached after the first lookup on Android; stays null on any other platform.
	/// </summary>
	protected static AndroidJavaObject _currentActivity = null;
	protected static AndroidJavaObject currentActivity
	{
		get
		{
			if(null == _currentActivity && Application.platform == RuntimePlatform.Android)
			{
				AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
				_currentActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
			}
			return _currentActivity;
		}
	}
	
	public static string filesDir
	{
		get
		{
			if(Application.platform == RuntimePlatform.Android && null != currentActivity)
			{
				AndroidJavaObject filesObj = currentActivity.Call<AndroidJavaObject>("getFilesDir");
				if(null != filesObj)
				{
					return filesObj.Call<string>("getAbsolutePath");
				}
			}
			// Used off Android, or when getFilesDir gives back null.
			return Application.persistentDataPath;
		}
	}
	
	/// <summary>
	/// Returns nothing itself; the Java picker is handed the activity along with gameObjName and
	/// methodName.
	/// </summary>
	public static void SelectImage(string gameObjName, string methodName, /*픽처의 가로 세로가 이 값을 넘어가면 카메라에서 리턴되는 값이 null입니다. 화질을 보장하기 위해서 최소 500 이상을 권장합니다.*/int maxSize){
		if(Application.platform != RuntimePlatform.Android)
		{
			return;
		}
		
		AndroidJavaClass imagePicker = new AndroidJavaClass("com.bridedex.util.ImagePicker");
		imagePicker.CallStatic("Pick", currentActivity, gameObjName, methodName, maxSize);
	}

	public static bool SafeSave(string fileName, byte[] data)
	{
		if(Application.platform != RuntimePlatform.Android)
		{
			return false;
		}

		AndroidJavaClass impl = new AndroidJavaClass("com.bridedex.util.SafeFileWriter");
		// Succeeds only when the Java side reports writing exactly data.Length bytes, so writing
		// 1024 bytes returns true only if Save returns 1024.
		return (impl.CallStatic<int>("Save", currentActivity, fileName, data) == data.Length);
	}

	public class SKT {
		public enum ePurchaseResultCode {
			Invalid = -1,
			Success = 0
		}
		public static void SetPurchaseMessageHandlerName(string name)
		{
			if(Application.platform != RuntimePlatform.Android)
			{
				return;
			}
			
			currentActivity.Call("setPurchaseMessageHandler", name);
		}
		
		public static void Purchase(string productID, string productName)
		{
			if(Application.platform != RuntimePlatform.Android)
			{
				return;
			}
			
			currentActivity.Call("Purchase", productID, productName);
		}
		
		/// <summary>
		/// Off Android this returns 0, the same value as ePurchaseResultCode.Success.
		/// </summary>
		public static int GetPurchaseResultCode()
		{
			if(Application.platform != RuntimePlatform.Android)
			{
				return 0;
			}

			return currentActivity.Call<int>("getResultCode");
		}
		
		public static int GetPurchaseResultSubCode()
		{
			if(Application.platform != RuntimePlatform.Android)
			{
				return 0;
			}

			return currentActivity.Call<int>("getSubResultCode");
		}
		
		public static string GetPurchaseResultString()
		{
			if(Application.platform != RuntimePlatform.Android)
			{
				return string.Empty;
			}

			return currentActivity.Call<string>("getResultString");
		}
	}
}
