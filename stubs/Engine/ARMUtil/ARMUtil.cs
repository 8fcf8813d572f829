// Stand-in for ARMUtil, the app store's licence check (ARM) and the device's vibration: the store's server here always refuses the licence; Vibrate only logs.
using System;
using UnityEngine;

public static class ARMUtil
{
    [Serializable]
    public class ARMParam
    {
    }

    public enum StateEnum
    {
        INVALID,
        FAILED,
        SUCCEEDED,
    }

    static StateEnum _state = StateEnum.INVALID;
    static string _result = string.Empty;
    static string _resultKR = string.Empty;

    // Asks the store's licence server; there is no store on this player, so the answer is a refusal.
    public static void StartARM(ARMParam param)
    {
        _state = StateEnum.FAILED;
        _result = "The app store refused the licence: no store answers on this device.";
        _resultKR = "앱스토어 인증에 실패했습니다.";
        Debug.Log("ARMUtil.StartARM: " + _result);
    }

    public static StateEnum GetARMState()
    {
        return _state;
    }

    public static string GetARMResult()
    {
        return _result;
    }

    public static string GetARMResultKR()
    {
        return _resultKR;
    }

    public static void Vibrate(long milliseconds)
    {
        Debug.Log("ARMUtil.Vibrate " + milliseconds + " ms");
    }

    public static void Finish()
    {
        _state = StateEnum.INVALID;
        _result = _resultKR = string.Empty;
        Debug.Log("ARMUtil.Finish");
    }
}
