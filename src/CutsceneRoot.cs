/*
 * Switches the game camera to cutscene mode for as long as this object exists. Awake turns on the
 * cutscene camera and turns off the background, effect, mob and projectile cameras, and OnDestroy
 * reverses that. Live instances are kept in the static _instances list.
 */
using UnityEngine;
using System.Collections.Generic;

public class CutsceneRoot : MonoBehaviour
{
	public static List<CutsceneRoot> _instances = new List<CutsceneRoot>();
	
	void Awake()
	{
		_instances.Add(this);
		GameCamera._instance._cutsceneCamera.enabled = true;
		GameCamera._instance._bgCamera.enabled = false;
		GameCamera._instance._effectCamera.enabled = false;
		GameCamera._instance._mobCamera.enabled = false;
		GameCamera._instance._projectileCamera.enabled = false;
	}
	
	void OnDestroy()
	{
		_instances.Remove(this);
		// The restore step is skipped when no GameCamera instance remains.
		if(null != GameCamera._instance)
		{
			GameCamera._instance._cutsceneCamera.enabled = false;
			GameCamera._instance._bgCamera.enabled = true;
			GameCamera._instance._effectCamera.enabled = true;
			GameCamera._instance._mobCamera.enabled = true;
			GameCamera._instance._projectileCamera.enabled = true;
		}
	}
}
