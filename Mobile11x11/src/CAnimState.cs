/*
 * Steps index from start up to end-1 as its timer fires, wrapping back to start; Init must run
 * before Update.
 */
using UnityEngine;

[System.Serializable()]
public class CAnimState
{
	public string name = "default";
	public Vector3 pos = Vector3.zero;
	public int start;
	public int end;
	public int index;
	
	public float time = 0.25f;
	
	public SimpleTimer timer;
	public CAnimState()
	{
	
	}
	
	public void Init()
	{
		timer = new SimpleTimer();
		timer.Init(0f, time);
		timer.Start();
		
		index = start;
	}
	
	public void Update(float dt)
	{
		if(timer.Update(dt))
		{
			// Wraps once index reaches end: start 2, end 5 gives 2, 3, 4, 2.
			index = (++index)>=end?start:index;
		}
	}
}
