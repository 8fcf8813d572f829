/*
 * Writes the StringTable entry for stringId, optionally formatted with arguments, into every
 * SpriteText under this object, including inactive ones, and remembers the text and arguments.
 * Start replays the last Refresh, so arguments given before the object started are applied again.
 */
using System;
using UnityEngine;

/// <summary>
/// SpriteText 사용을 용이하게 하기위한 클래스입니다
/// </summary>
[AddComponentMenu("EZ GUI/Controls/SpriteTextHelper")]
public class SpriteTextHelper : MonoBehaviour, CustomInspectorHelper {

	public StringTable.StringId stringId;
	protected object[] lastObjs;
	public string stringIdTextField;

	protected string _lastString = string.Empty;

	//마지막으로 출력한 결과 가져옴
	public string lastString {
		get {
			return _lastString;
		}
	}

	//글씨를 새로 설정합니다
	public void Refresh() {
		lastObjs = null;
		_lastString = StringTable._instance.GetItem( stringId );

		SpriteText[] texts = GetComponentsInChildren<SpriteText>( true );
		foreach( SpriteText text in texts ) {
            text.Text = _lastString;
        }
	}

	//글씨를 새로 설정합니다
	public void Refresh( params object[] objs ) {
		// Kept so Start can repeat this formatted call; the parameterless Refresh sets it back to
		// null.
		lastObjs = objs;
		
		try {
			_lastString = string.Format( StringTable._instance.GetItem( stringId ), objs );
		} catch (Exception) {
			_lastString = "Error";
		}
		SpriteText[] texts = GetComponentsInChildren<SpriteText>( true );
		foreach( SpriteText text in texts ) {
			text.Text = _lastString;
        }
	}
    
	private void Start() {
		if ( lastObjs == null )
			Refresh();
		else
			Refresh( lastObjs );
    }
}
