/*
 * Animates a bounce on the object's local Y: it launches upward at InitSpeed, falls under Gravity,
 * rebounds with 70% of its speed and settles at zero. Play(true) starts only when more than
 * DelayTime seconds have passed since enabling or since the last animated frame; Play(false),
 * disabling and every restart snap the position back to zero.
 */
using UnityEngine;
using System.Collections;

public class BubbleBounceEffect : MonoBehaviour
{
	private const float Gravity = 600f;
	private const float Bounce = 0.7f;
	private const float InitSpeed = 300f;
	private const float DelayTime = 4.0f;

	private float lastAnimTime = 0f;
	
	void OnEnable()
	{
		lastAnimTime = Time.time;
	}

	void OnDisable()
	{
		Stop();
	}
	
	public void Play(bool play)
	{
		if(gameObject.activeInHierarchy)
		{
			if(play)
			{
				if(Time.time - lastAnimTime > DelayTime)
				{
					Play();
				}
			}
			else
			{
				Stop();
			}
		}
	}
	
	private void Play()
	{
		Stop();
		StartCoroutine(_Play());
	}
	
	IEnumerator _Play()
	{
		float speed = InitSpeed;
		float posY = 0f;
		
		while(posY != 0f || speed != 0f)
		{
			speed -= Gravity * Time.deltaTime;
			posY += speed * Time.deltaTime;
			
			if(posY <= 0f)
			{
				posY = 0f;
				speed *= -Bounce;
				// Once the rebound speed is below one frame of gravity it is zeroed, so the loop
				// condition can become false.
				if(speed < Gravity*Time.deltaTime) {speed = 0f;}
			}

			transform.localPosition = new Vector3(0f, posY, 0f);
			lastAnimTime = Time.time;
			yield return null;
		}
		
		transform.localPosition = Vector3.zero;
	}
	
	private void Stop()
	{
		StopAllCoroutines();
		transform.localPosition = Vector3.zero;
	}
}
