/*
 * Generic state machine: the machine holds its states and one current state, and forwards Update,
 * FixedUpdate and Input to it. Each state maps input numbers to destination states. When Input
 * finds a destination, the state calls back into its machine's ChangeState. States must be added
 * through AddState before GetState can find them by ID.
 */
using UnityEngine;
using System;
using System.Collections;


public class StateMachine<ENUM>
{
	protected State<ENUM> _curState = null;
	protected ArrayList _stateArray = new ArrayList();

	public State<ENUM> CurState{
		set{
			_curState = value;
		}
		
		get{
			return _curState;
		}
	}
	
	public void Update()
	{
		_curState.Update();
	}
		
	public void FixedUpdate()
	{
		_curState.FixedUpdate();
	}
			
	public void Input(int inputID)
	{
		_curState.Input(inputID);
	}
	
	/// <summary>
	/// Leave hooks run before the end time is stamped, and enter hooks run before the begin time is
	/// set, so inside OnEnterState stateBeginTime still holds the previous entry time.
	/// </summary>
	public void ChangeState(State<ENUM> destState)
	{
		if(_curState != null)
		{
			_curState.OnLeaveState();
			_curState.stateEndTime = Time.time;
		}
		_curState = destState;
		_curState.OnEnterState();
		_curState.stateBeginTime = Time.time;
	}
	
	public void ChangeStateByID(ENUM stateID)
	{
		ChangeState(GetState(stateID));
	}
	
	public State<ENUM> AddState(State<ENUM> newState)
	{
		_stateArray.Add(newState);
		return newState;
	}
		
	/// <summary>
	/// Searches in insertion order: the first state whose ID equals stateID wins, and null is
	/// returned when none matches.
	/// </summary>
	public State<ENUM> GetState(ENUM stateID)
	{
		for(int i=0; i<_stateArray.Count; i++)
		{
			State<ENUM> state = (State<ENUM>)_stateArray[i];
			if(stateID.Equals(state.ID))
				return state;
		}
		return null;
	}
	
	public State<ENUM> GetStateAtIndex(int index)
	{
		if(index >= 0 && index < _stateArray.Count)
			return (State<ENUM>)_stateArray[index];
		return null;
	}
	
	public ENUM GetCurStateID()
	{
		if(_curState == null)
			return default(ENUM);
		return _curState.ID;
	}
	
	public void Clear()
	{
		_curState = null;
		_stateArray.Clear();		
	}	
}


public class State<ENUM>
{
	protected StateMachine<ENUM> _stateMachine;
	protected ENUM _ID;
	
	protected float _stateBeginTime;
	protected float _stateEndTime;	
	
	protected ArrayList _transitionTable = new ArrayList();

	public State(StateMachine<ENUM> stateMachine, ENUM ID)
	{
		_stateMachine = stateMachine;
		_ID = ID;
		
		// Prefills 20 empty slots so that inputs 0 to 19 can be mapped without resizing.
		for(int i=0; i<20; i++)
			_transitionTable.Add(null);
	}	
	
	public float stateBeginTime {
		set{
			_stateBeginTime = value;
		}		
		get{
			return _stateBeginTime;
		}
	}

	public float stateEndTime {
		set{
			_stateEndTime = value;
		}
		
		get{
			return _stateEndTime;
		}
	}
	
	public ENUM ID {
		get{
			return _ID;
		}
	}
	
	public void SetStateChangeByInput(int inputID, State<ENUM> destState)
	{
		// Growing to inputID+10 leaves headroom: mapping input 25 on the initial 20-slot table
		// gives 35 slots, with slot 25 filled.
		if(inputID >= _transitionTable.Count)
			ResizeTable(inputID+10);
		
		_transitionTable[inputID] = destState;
	}

	protected void ResizeTable(int size)
	{
		ArrayList newTable = new ArrayList(size);
		int i=0;
		for(; i<_transitionTable.Count; i++)
			newTable.Add(_transitionTable[i]);
		
		for(; i<size; i++)
			newTable.Add(null);
		
		_transitionTable = newTable;
	}
	

	public virtual void Input(int inputID)
	{
		// Inputs beyond the table, or slots left null, are ignored and the current state stays.
		if(inputID >= _transitionTable.Count)
			return;
		
		State<ENUM> state = (State<ENUM>)_transitionTable[inputID];
		if(state != null)
			_stateMachine.ChangeState(state);
	}
	
	public virtual void OnEnterState()
	{
	}
	
	public virtual void OnLeaveState()
	{
	}	
	
	public virtual void Update()
	{
	}

	public virtual void FixedUpdate()
	{
	}

}
