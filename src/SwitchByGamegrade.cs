/*
 * On spawn or Start, keeps the object's original layer only if the game grade from settings and
 * the default language both appear in its lists, and otherwise moves it to layer 31; an empty list
 * accepts any value.
 */
using UnityEngine;
using System;

public class SwitchByGamegrade : MonoBehaviour {

	[Flags]
	public enum Gamegrade
	{
		None = 0,
		GLOBAL_12 = (1 << 0),
		KOREAN_15 = (1 << 1),
	}

	public Gamegrade[] _showByGamegrades;

	public StringTable.LangId[] _showByLandIds;

	protected int _oriLayer;

	static protected Gamegrade _gameGamegrade = Gamegrade.None;

	void Awake()
	{
		_oriLayer = gameObject.layer;
	}

	void OnSpawned()
	{
		// None means the setting has not been parsed yet; once parsed, the grade is shared by all
		// instances.
		if(Gamegrade.None == _gameGamegrade)
		{
			_gameGamegrade = (Gamegrade)Enum.Parse(typeof(Gamegrade), Setting.instance.GetStringValue("/setting/game_grade"));
			Debug.Log(_gameGamegrade);
		}

		bool showByGamegrade = true;
		if(_showByGamegrades.Length > 0)
		{
			showByGamegrade = false;
			foreach (Gamegrade s in _showByGamegrades) 
			{
				if(s == _gameGamegrade)
				{
					showByGamegrade = true;
					break;
				}
			}
		}

		bool showByLandId = true;
		if(_showByLandIds.Length > 0)
		{
			showByLandId = false;
			foreach (StringTable.LangId s in _showByLandIds) 
			{
				if(s == StringTable._instance._defaultLangId)
				{
					showByLandId = true;
					break;
				}
			}
		}

		if(showByGamegrade && showByLandId)
		{
			gameObject.layer = _oriLayer;
		}
		else
		{
			gameObject.layer = 31;
		}
	}

	// Use this for initialization
	void Start () 
	{
		// Objects placed in the scene rather than spawned from a pool get the same check here.
		OnSpawned();
	}
}
