/*
 * Exposes the stage-loading progress bar through a static instance set in Awake.
 */
using UnityEngine;

public class StageLoadingUIGroup : MonoBehaviour
{
	public static StageLoadingUIGroup	_instance;
	
	public UIProgressBar       _loadingPB;
	
	private void Awake()
	{
		_instance = this;
	}
}
