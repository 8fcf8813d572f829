// Stand-in for PlayMaker's Fsm and FsmState: a plain state graph (states holding actions, transitions on named events, global transitions) with named variables.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace HutongGames.PlayMaker
{
    public class FsmState
    {
        public string Name;
        public List<FsmStateAction> Actions = new List<FsmStateAction>();
        // Event name -> name of the state it leads to.
        public Dictionary<string, string> Transitions = new Dictionary<string, string>();

        public FsmState(string name)
        {
            Name = name;
        }
    }

    public class Fsm
    {
        // Sent when every action of the active state has finished.
        public const string FINISHED = "FINISHED";

        public string StartState;
        public List<FsmState> States = new List<FsmState>();
        // Event name -> state, taken from whichever state is active.
        public Dictionary<string, string> GlobalTransitions = new Dictionary<string, string>();
        public List<NamedVariable> Variables = new List<NamedVariable>();

        [NonSerialized] MonoBehaviour _owner;
        [NonSerialized] FsmState _activeState;

        public MonoBehaviour Owner { get { return _owner; } }

        // Takes the actions as this FSM's own (a copy of a prefab shares them with the prefab until then), binds their
        // named variable fields to this FSM's variables of that name, and enters the start state.
        public void Start(MonoBehaviour owner)
        {
            _owner = owner;
            foreach (FsmState state in States)
                for (int i = 0; i < state.Actions.Count; i++)
                    if (state.Actions[i].Fsm != this) state.Actions[i] = Adopt(state.Actions[i]);
            if (States.Count > 0) SetState(StartState ?? States[0].Name);
        }

        FsmStateAction Adopt(FsmStateAction action)
        {
            bool copy = action.Fsm != null;
            if (copy) action = action.Copy();
            action.Fsm = this;
            for (Type t = action.GetType(); t != typeof(FsmStateAction); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    var variable = f.GetValue(action) as NamedVariable;
                    if (variable == null) continue;
                    if (!string.IsNullOrEmpty(variable.Name)) f.SetValue(action, GetVariable(variable.GetType(), variable.Name));
                    else if (copy) f.SetValue(action, variable.Copy());
                }
            return action;
        }

        public void Stop()
        {
            _activeState = null;
        }

        // Ignored while the FSM is stopped, as PlayMaker ignores events to a stopped FSM.
        public void Event(string fsmEventName)
        {
            if (_activeState == null) return;
            string target;
            if (GlobalTransitions.TryGetValue(fsmEventName, out target) || _activeState.Transitions.TryGetValue(fsmEventName, out target))
                SetState(target);
        }

        // Nothing here delays an event, so there is none to clear.
        public void ClearDelayedEvents()
        {
        }

        public void SetState(string stateName)
        {
            FsmState state = States.Find(s => s.Name == stateName);
            if (state == null)
            {
                Debug.LogError("Fsm: no state " + stateName);
                return;
            }
            _activeState = state;
            foreach (FsmStateAction action in state.Actions) action.Finished = false;
            foreach (FsmStateAction action in state.Actions)
            {
                action.OnEnter();
                if (_activeState != state) return;
            }
            CheckFinished(state);
        }

        // One frame: OnUpdate of the active state's unfinished actions.
        public void Update()
        {
            FsmState state = _activeState;
            if (state == null) return;
            foreach (FsmStateAction action in state.Actions)
            {
                if (action.Finished) continue;
                action.OnUpdate();
                if (_activeState != state) return;
            }
            CheckFinished(state);
        }

        void CheckFinished(FsmState state)
        {
            if (state.Actions.TrueForAll(a => a.Finished)) Event(FINISHED);
        }

        NamedVariable GetVariable(Type type, string varName)
        {
            NamedVariable variable = Variables.Find(v => v.GetType() == type && v.Name == varName);
            if (variable == null)
            {
                variable = (NamedVariable)Activator.CreateInstance(type);
                variable.Name = varName;
                Variables.Add(variable);
            }
            return variable;
        }

        public FsmFloat GetFsmFloat(string varName) { return (FsmFloat)GetVariable(typeof(FsmFloat), varName); }
        public FsmInt GetFsmInt(string varName) { return (FsmInt)GetVariable(typeof(FsmInt), varName); }
        public FsmBool GetFsmBool(string varName) { return (FsmBool)GetVariable(typeof(FsmBool), varName); }
        public FsmString GetFsmString(string varName) { return (FsmString)GetVariable(typeof(FsmString), varName); }
        public FsmGameObject GetFsmGameObject(string varName) { return (FsmGameObject)GetVariable(typeof(FsmGameObject), varName); }
        public FsmVector3 GetFsmVector3(string varName) { return (FsmVector3)GetVariable(typeof(FsmVector3), varName); }

        // The owner's GameObject (the only target an FsmOwnerDefault names here).
        public GameObject GetOwnerDefaultTarget(FsmOwnerDefault ownerDefault)
        {
            return ownerDefault == null || _owner == null ? null : _owner.gameObject;
        }
    }
}
