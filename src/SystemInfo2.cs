/*
 * Supplies device identifiers and a phone number. When the "/setting/ralratia/enabled" setting is
 * on and the game runs on Android, each value comes from UnityToAndroid. Otherwise a value is
 * generated once, saved in PlayerPrefsX and returned unchanged on later reads.
 */
using UnityEngine;
using System;

public static class SystemInfo2
{
	
	static public string uuid {
		get {
			if (Setting.instance.GetBoolValue("/setting/ralratia/enabled"))
			{
				if(Application.platform == RuntimePlatform.Android)
				{
					return UnityToAndroid.getUUID();
				}
			}
			
			// Random.Range with ints excludes 10000, so the suffix runs from 0 to 9999,
			// zero-padded to four digits; 42 becomes 0042.
			if(PlayerPrefsX.HasKey("VIRTUAL_UUID") == false)
				PlayerPrefsX.SetString("VIRTUAL_UUID", string.Format("00000000-0000-0000-0000-00000000{0:0000}", UnityEngine.Random.Range(0,10000)));
			
			return PlayerPrefsX.GetString("VIRTUAL_UUID");
		}
	}
	
	static public string udid {		
		get {
			
			if (Setting.instance.GetBoolValue("/setting/ralratia/enabled"))
			{
				if(Application.platform == RuntimePlatform.Android)
				{
					return UnityToAndroid.getUDID();
				}
			}
			
			// Android with the setting off still uses Unity's deviceUniqueIdentifier; only other
			// platforms get a stored value.
			switch(UnityEngine.Application.platform)
			{
				case RuntimePlatform.Android:
					return UnityEngine.SystemInfo.deviceUniqueIdentifier;
			}
			
			if(PlayerPrefsX.HasKey("VIRTUAL_UDID")== false)
				PlayerPrefsX.SetString("VIRTUAL_UDID", string.Format("{0:0000}", UnityEngine.Random.Range(0,10000)));
			
			return PlayerPrefsX.GetString("VIRTUAL_UDID");
		}
	}
	
	
	static public string phoneNumber {
		get {
			if (Setting.instance.GetBoolValue("/setting/ralratia/enabled"))
			{
				if(Application.platform == RuntimePlatform.Android)
				{
					return UnityToAndroid.getPhoneNumber();					
				}
			}
			
			if(PlayerPrefsX.HasKey("VIRTUAL_PHONE_NUMBER")== false)
				PlayerPrefsX.SetString("VIRTUAL_PHONE_NUMBER", string.Format("010-0000-{0:0000}", UnityEngine.Random.Range(0,10000)));
			
			return PlayerPrefsX.GetString("VIRTUAL_PHONE_NUMBER");
		}
	}
}
