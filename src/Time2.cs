/// <summary>
/// Wraps Time.timeScale with a pause flag. The chosen scale is kept separately, so pausing forces
/// zero and unpausing restores it. A scale set while paused waits until unpause.
/// </summary>
public static class Time2
{
	public static float timeScale{
		set{
			_Time2._curTimeScale = value;
			if(!_Time2._pause)
				UnityEngine.Time.timeScale = _Time2._curTimeScale;
		}
		get{
			return _Time2._curTimeScale;
		}
	}
	
	public static bool pause{
		set{
			_Time2._pause = value;
			if(_Time2._pause)
				UnityEngine.Time.timeScale = 0;
			else
				UnityEngine.Time.timeScale = _Time2._curTimeScale;
		}
		get{
			return _Time2._pause;
		}
	}
	
	private static class _Time2
	{
		public static bool _pause = false;
		public static float _curTimeScale = 1;
	}

}
