// Stand-in for PlayMaker's PlayMakerFSM component: holds one Fsm, enters its start state on Start (again on each re-enable) and runs its active state every Update.
using System;
using HutongGames.PlayMaker;
using UnityEngine;

public class PlayMakerFSM : MonoBehaviour
{
    public Fsm fsm = new Fsm();
    [NonSerialized] bool _started;

    public Fsm Fsm
    {
        get { return fsm; }
    }

    void Start()
    {
        _started = true;
        fsm.Start(this);
    }

    void OnEnable()
    {
        if (_started) fsm.Start(this);
    }

    void OnDisable()
    {
        fsm.Stop();
    }

    void Update()
    {
        fsm.Update();
    }
}
