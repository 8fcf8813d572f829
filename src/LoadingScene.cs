/*
 * Keeps the screen awake and starts loading _sceneToLoad in the background at high priority. Every
 * frame, it copies the load's progress, from 0 to 1, into an optional progress bar.
 */
using UnityEngine;

public class LoadingScene : MonoBehaviour {
	#region Inspector Properties
	public string _sceneToLoad;
	public UIProgressBar _loadingPB;
	#endregion
	
	protected AsyncOperation _async;
	
	// Use this for initialization
	void Awake () {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}
	
	void Start ()
	{
		Application.backgroundLoadingPriority = ThreadPriority.High;
		_async = Application.LoadLevelAsync(_sceneToLoad);
		
	}
	
	// Update is called once per frame
	void Update () {
		if(null != _loadingPB)
		{
			_loadingPB.Value = _async.progress;
		}
	}
}
