/*
 * Collects frame rate, memory and scene object statistics as strings for on-screen debugging. One
 * instance, found or created lazily under the name _debugInfo, measures frame rate in Update. The
 * static getters read it, and the object scans are throttled to once per second.
 */
using UnityEngine;

public class DebugInfo : MonoBehaviour
{
	private const float RefreshTime = 0.5f;

	private int _frameCounter;
	
	private float _timeCounter;
	
	private float _lastFramerate;
	
	private static int _lastObjectsCount;
	
	private static int _lastDrawcallsCount;
	
	private static DebugInfo _instance;
	
	internal void Start()
	{
		// Keeps one live instance; a newer one destroys the older object.
		if (_instance && _instance != this)
		{
			Destroy(_instance.gameObject);
		}
		
		_instance = this;
	}
	
	public static string MemoryInfo
	{
		get
		{
			return string.Format("mem: [a {0} r {1}] / dv {2} dg {3}]", GetAllocatedMemory, GetReservedMemory, SystemInfo.systemMemorySize.ToString("0.0"),
				SystemInfo.graphicsMemorySize.ToString("0.0"));
		}
	}
	
	public static string FpsInfo
	{
		get 
		{
			if (!_instance)
			{
				// Reuses a scene object named _debugInfo, or creates one so FPS can be read before
				// any instance starts.
				GameObject go = GameObject.Find("_debugInfo");
				if (go)
				{
					_instance = go.GetComponent<DebugInfo>();
				}
				else
				{
					_instance = new GameObject("_debugInfo").AddComponent<DebugInfo>();	
				}
			}
			return _instance.GetFPS.ToString("0.0");
		}
	}
	
	public static float FpsInfoFloat
	{
		get 
		{
			if (!_instance)
			{
				GameObject go = GameObject.Find("_debugInfo");
				if (go)
				{
					_instance = go.GetComponent<DebugInfo>();
				}
				else
				{
					_instance = new GameObject("_debugInfo").AddComponent<DebugInfo>();	
				}
			}
			return _instance.GetFPS;
		}
	}
	
	public static string FullInfo
	{
		get { return string.Format("{0} {1} {2} {3}", FpsInfo, MemoryInfo, GetDrawCalls, GetObjects); }
	}
	
	public static string GetDrawCalls
	{
		get
		{
			// Rescans at most once per second; the timestamp starts at -1 so the first call always
			// scans. The result is a count of visible renderers, not true draw calls.
			if (_lastDrawcallsRequest + 1f< (Time.time))
			{
				_lastDrawcallsRequest = (Time.time);
				var gameObjects = FindObjectsOfType<GameObject>();
				// The tally starts at 1, so three visible renderers give 4.
				int count = 1;
				for (int i = 0; i < gameObjects.Length; i++)
				{
					if (gameObjects[i].GetComponent<Renderer>() && gameObjects[i].GetComponent<Renderer>().isVisible )
					{
						count ++;
					}	
				}
				
				_lastDrawcallsCount = count;
				
				
			}
			return string.Empty+_lastDrawcallsCount;
			
		}
	}
	
	public static string GetObjects
	{
		get
		{
			// Same one-second throttle as the draw-call count, since scanning every object is
			// costly.
			if (_lastObjRequest + 1f < (Time.time)) 
			{
				_lastObjRequest = (Time.time);
				_lastObjectsCount = FindObjectsOfType<GameObject>().Length; 
				
			}
			
			return string.Empty + _lastObjectsCount; 
		}
	}
	
	public static string GetAllocatedMemory
	{
		get
		{
			// Converts bytes to megabytes: 52428800 bytes gives 50.0.
			return ((float) Profiler.GetTotalAllocatedMemory()/1024/1024).ToString("0.0");
		}
	}
	
	public static string GetSystemMemory
	{
		get
		{
			return SystemInfo.systemMemorySize.ToString("0.0");
		}
	}
	
	public static string GetGraphicsMemory
	{
		get
		{
			return SystemInfo.graphicsMemorySize.ToString("0.0");
		}
	}
	
	public static string GetReservedMemory
	{
		get
		{
			return ((float)Profiler.GetTotalReservedMemory() /1024/1024).ToString("0.0");
		}
	}
	
	private float GetFPS
	{
		get
		{
			return _lastFramerate;
		}
	}

	private static float _lastObjRequest = -1f;
	private static float _lastDrawcallsRequest = -1f;

	internal void Update()
	{
		// Averages over about half a second: 30 frames in 0.5 s gives 60 FPS. The frame that
		// publishes the value is not counted.
		if (_timeCounter < RefreshTime)
		{
			_timeCounter += Time.deltaTime;
			_frameCounter++;
		}
		else
		{
			_lastFramerate = _frameCounter / _timeCounter;
			_frameCounter = 0;
			_timeCounter = 0.0f;
		}
	}
}
