/*
 * Shows a single modal popup whose title, message and buttons come from a PopupArgs record, and
 * lays out its message body as pooled text and prefab effects. Begin stores the args, activates
 * the popup, resolves title and message from a literal string or a StringTable id, and hides each
 * button whose callback is null. A forced popup blocks any later Begin and End until a button
 * handler clears the flag, calls End and runs its callback. ParseMessage and End share
 * _prefabInstances, so objects spawned for one message are despawned from the "PopupEffect" pool
 * before the next message or on close.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PopupUIGroup : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the last PopupUIGroup to wake is the one reached through it.
    /// </summary>
    public static PopupUIGroup		_instance = null;
	
	public SpriteTextHelper			_titleSTH = null;
	public UIButton					_closeButton = null;
	public UIButton					_yesButton = null;
	public UIButton					_noButton = null;
    public UIButton                 _gotoIapGoldButton = null;
    public UIButton                 _gotoIapCashButton = null;
    public GameObject[]             _prefabs = null;
	
	protected bool					_isShow = false;
	public bool isShow
	{
		get { return this._isShow; }
	}
	
	/// <summary>
	/// Spawn position for message pieces until a [POSITION] tag replaces it.
	/// </summary>
	public Vector3 					_messageDefaultPosition = new Vector3(0.7f, 10f, -4.5f);
	/// <summary>
	/// Starts as an empty PopupArgs, so the force check in Begin and End works before the first
	/// popup.
	/// </summary>
	protected PopupArgs				_curArgs = new PopupArgs();
	
    /// <summary>
    /// Keyed by prefab name; ParseMessage needs an entry named "Text" for text pieces, and [PREFAB]
    /// tags look up their content here.
    /// </summary>
    protected Dictionary<string, GameObject> _prefabDics = new Dictionary<string, GameObject>();
    /// <summary>
    /// Everything spawned for the current message, despawned on the next ParseMessage or on End.
    /// </summary>
    protected List<GameObject>      _prefabInstances = new List<GameObject>();
	
	void Awake()
	{
		_instance = this;
		
		// The popup stays hidden until Begin.
		gameObject.SetActiveRecursively(false);
		
        foreach (GameObject go in _prefabs)
        {
            // Dictionary.Add throws on a repeated key, so every prefab in _prefabs needs a
            // distinct name.
            _prefabDics.Add(go.name, go);
        }	
	}
	
	public void Begin(Func1 funcClose, Func1 funcYes, Func1 funcNo, StringTable.StringId msgTitle, StringTable.StringId msgText, bool force)
	{
		PopupArgs args = new PopupArgs();
		args.funcClose = funcClose;
		args.funcYes = funcYes;
		args.funcNo = funcNo;
		args.stringIdTitle = msgTitle;
		args.stringIdMessage = msgText;
		args.force = force;
		Begin(args);
	}
	
	public void Begin(PopupArgs args)
	{
		// While a forced popup is up, new requests are dropped rather than queued.
		if ( _curArgs.force )
		{
			return;
		}
		
		_curArgs = args;
		
		_isShow = true;
		gameObject.SetActiveRecursively(true);
		
		// A literal string wins over the string id; the id is looked up only when the literal is
		// null.
		if ( null == _curArgs.stringTitle )
		{
			_titleSTH.Refresh( StringTable._instance.GetItem(args.stringIdTitle) );
		}
		else
		{
			_titleSTH.Refresh( _curArgs.stringTitle );
		}
		
		if ( null == _curArgs.stringMessage )
		{
			ParseMessage( StringTable._instance.GetItem(args.stringIdMessage) );
		}
		else
		{
			ParseMessage( _curArgs.stringMessage );			
		}
				
		// A zero scale hides a button whose callback is null, so each visible button has something
		// to call.
		_closeButton.transform.localScale = (null != _curArgs.funcClose) ? Vector3.one : Vector3.zero;
		_yesButton.transform.localScale = (null != _curArgs.funcYes) ? Vector3.one : Vector3.zero;
		_noButton.transform.localScale = (null != _curArgs.funcNo) ? Vector3.one : Vector3.zero;
        _gotoIapGoldButton.transform.localScale = (null != _curArgs.funcGotoIapGold) ? Vector3.one : Vector3.zero;
        _gotoIapCashButton.transform.localScale = (null != _curArgs.funcGotoIapCash) ? Vector3.one : Vector3.zero;
	}
	
	public void End()
	{
		// A forced popup cannot be closed from outside; only the button handlers clear force
		// first.
		if ( _curArgs.force )
		{
			return;
		}
		
		_isShow = false;
    	gameObject.SetActiveRecursively(false);
        foreach (GameObject go in _prefabInstances)
        {
            // Only objects still marked as spawned in the pool are despawned.
            if (PoolManager.Pools["PopupEffect"].IsSpawned(go.transform) == true)
            {
                PoolManager.Pools["PopupEffect"].Despawn(go.transform);
            }
        }
        _prefabInstances.Clear();
    }
	
	public delegate void Func1();
	
	public class PopupArgs
	{
		public Func1 funcClose = null;
		public Func1 funcYes = null;
		public Func1 funcNo = null;
        public Func1 funcGotoIapGold = null;
        public Func1 funcGotoIapCash = null;
		public StringTable.StringId stringIdTitle = StringTable.StringId.Null;
		public StringTable.StringId stringIdMessage = StringTable.StringId.Null;
		public string stringTitle = null;
		public string stringMessage = null;
		public bool force = false;
	}
	
	public void OnCloseButtonTab()
	{
		if ( null == _curArgs.funcClose )
		{
			return;
		}
		
		// Force is cleared so End can close the popup. End runs before the callback, so a callback
		// that opens a new popup is not closed right away.
		_curArgs.force = false;
		
		End();
		
		_curArgs.funcClose();
	}
	
	public void OnYesButtonTab()
	{
		if ( null == _curArgs.funcYes )
		{
			return;
		}
		
		_curArgs.force = false;
		
		End();
		
		_curArgs.funcYes();
	}
	
	public void OnNoButtonTab()
	{
		if ( null == _curArgs.funcNo )
		{
			return;
		}
		
		_curArgs.force = false;
		
		End();
		
		_curArgs.funcNo();
	}
	
    public void OnGotoIapGoldButtonTab()
    {
        // Unlike the other handlers, there is no null check before the callback.
        _curArgs.force = false;
        
        End();
        
        _curArgs.funcGotoIapGold();
    }

    public void OnGotoIapCashButtonTab()
    {
        _curArgs.force = false;

        End();

        _curArgs.funcGotoIapCash();
    }

	
	#region TAG 해석 부분.
	/// <summary>
	/// Builds the message from tags read left to right: [POSITION]x,y,z[/POSITION] moves the spawn
	/// point for all later pieces, [TEXT]..[/TEXT] spawns the "Text" prefab with that text, and
	/// [PREFAB]name[/PREFAB] spawns the named prefab. For
	/// "[POSITION]1,2,3[/POSITION][TEXT]Hi[/TEXT]" the position tag ends at 15, so i becomes
	/// 15+11=26 and the point becomes (1,2,3); the text tag ends at 34, so i becomes 41 and "Hi" is
	/// spawned there.
	/// </summary>
	private void ParseMessage( string source ) 
	{ 
        //정리..
        foreach (GameObject go in _prefabInstances)
        {
            if (PoolManager.Pools["PopupEffect"].IsSpawned(go.transform) == true)
            {
                PoolManager.Pools["PopupEffect"].Despawn(go.transform);
            }
        }
        _prefabInstances.Clear();
		try
		{
            //태그가 없으면 모두 텍스트.
            if (source.IndexOf("[TAG]") == -1)
            {
                // Without the "[TAG]" marker, the whole string is shown as one text piece at the
                // default position. The marker itself matches no tag and is stepped over one
                // character at a time.
                source = string.Format("{0}{1}{2}", "[TEXT]", source, "[/TEXT]");
            }

			
			Vector3 position = _messageDefaultPosition;
			for ( int i=0; i<source.Length; )
			{
				//포지션..
				{
					int parsedBeginIndex = source.IndexOf( "[POSITION]", i );
					int parsedEndIndex = source.IndexOf( "[/POSITION]", i );
					// A tag counts only if it opens exactly at i and a closing tag exists at or
					// after i.
					if ( (i == parsedBeginIndex) && (-1 != parsedEndIndex) )
					{
						i += parsedEndIndex - parsedBeginIndex + "[/POSITION]".Length;
						string cache = source.Substring( parsedBeginIndex + "[POSITION]".Length, parsedEndIndex - parsedBeginIndex - "[POSITION]".Length );
						string[] axis = cache.Split( new char[]{','} );
						// Each axis goes through float.Parse; fewer than three values or a bad
						// number throws, which the catch below logs.
						position.x = float.Parse( axis[0] );
						position.y = float.Parse( axis[1] );
						position.z = float.Parse( axis[2] );
						
						continue;
					}
				}
				
				
				//문자..
				{
					int parsedBeginIndex = source.IndexOf( "[TEXT]", i );
					int parsedEndIndex = source.IndexOf( "[/TEXT]", i );				
					if ( (i == parsedBeginIndex) && (-1 != parsedEndIndex) )
					{
						i += parsedEndIndex - parsedBeginIndex + "[/TEXT]".Length;
						string cache = source.Substring( parsedBeginIndex + "[TEXT]".Length, parsedEndIndex - parsedBeginIndex - "[TEXT]".Length );
						
                        Transform prefab = _prefabDics["Text"].transform;
                        GameObject go = PoolManager.Pools["PopupEffect"].Spawn(prefab, position, prefab.rotation).gameObject;
                        go.GetComponentInChildren<SpriteTextHelper>().Refresh(cache);
                        _prefabInstances.Add(go);

						continue;
					}
				}		
				
				
				
				//프리팹..
				{
					int parsedBeginIndex = source.IndexOf( "[PREFAB]", i );
					int parsedEndIndex = source.IndexOf( "[/PREFAB]", i );
					if ( (i == parsedBeginIndex) && (-1 != parsedEndIndex) )
					{
						i += parsedEndIndex - parsedBeginIndex + "[/PREFAB]".Length;
						string cache = source.Substring( parsedBeginIndex + "[PREFAB]".Length, parsedEndIndex - parsedBeginIndex - "[PREFAB]".Length );
						
                        // An unknown name throws KeyNotFoundException; pieces spawned before it
                        // stay in _prefabInstances.
                        Transform prefab = _prefabDics[cache].transform;
                        GameObject go = PoolManager.Pools["PopupEffect"].Spawn(prefab, position, prefab.rotation).gameObject;
                        _prefabInstances.Add(go);

						continue;
					}
				}
				
				
				//아무것도 해당시키지 않았으면 그냥 넘김.
				++i;
			}
		}
		catch ( Exception e )
		{
			// Errors are logged and parsing stops, so the popup stays open with whatever was
			// spawned so far.
			Debug.LogError( e.ToString() );
		}
	}
	#endregion
}
