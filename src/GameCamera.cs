/*
 * Holds the scene's cameras behind a static instance and drives camera shake through a PlayMaker
 * FSM on the same object. The shake strength and duration are written into the FSM before its
 * event fires. Update disables the FSM while Time2.pause is set, which freezes any shake in
 * progress.
 */
using System;
using UnityEngine;

[Serializable]
public class GameCameraShakeArgs
{
    public float _strength;
    public float _duration;
}

public class GameCamera : MonoBehaviour
{
    public static GameCamera _instance;

    public Camera _mobCamera;
    public Camera _bgCamera;
    public Camera _effectCamera;
    public Camera _projectileCamera;
    public Camera _cutsceneCamera;

    protected PlayMakerFSM _curFsm;
    public string _fsmEvent_camera_shake        = "GameCamera_camera_shake ";
    public string _fsmVariable_camera_shake_strength = "GameCamera_camera_shake_strength";
    public string _fsmVariable_camera_shake_duration = "GameCamera_camera_shake_duration";

    void Awake()
    {
        _instance = this;
        _curFsm = GetComponent<PlayMakerFSM>();
    }

    /// <summary>
    /// Both FSM float variables are written before the event is sent, so the transition the event
    /// starts reads this call's strength and duration rather than the previous ones.
    /// </summary>
    void OnCameraShake(GameCameraShakeArgs args)
    {
        _curFsm.Fsm.GetFsmFloat(_fsmVariable_camera_shake_strength).Value = args._strength;
        _curFsm.Fsm.GetFsmFloat(_fsmVariable_camera_shake_duration).Value = args._duration;
        _curFsm.Fsm.Event(_fsmEvent_camera_shake);
    }

    void Update()
    {
        if (Time2.pause)
        {
            _curFsm.enabled = false;
        }
        else
        {
            _curFsm.enabled = true;
        }
    }
}
