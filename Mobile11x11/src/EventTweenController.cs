/*
 * Fades this object's alpha from 0 to 1 over two seconds, then back to 0 over two seconds, and
 * finally raises onFinishAlfaTween with this GameObject so a listener can react.
 */
using System;
using UnityEngine;


[RequireComponent(typeof(TweenAlpha))]
public class EventTweenController : MonoBehaviour
{
	private const float TWEEN_ALPHA_DURATION_START = 2f;
	private const float TWEEN_ALPHA_DURATION_FINISH = 2f;

	private TweenAlpha _tween;

	public event Action<GameObject> onFinishAlfaTween;

	private void Start()
	{
		if (_tween == null)
		{
			_tween = GetComponent<TweenAlpha>();
		}

		_tween.from = 0f;
		_tween.to = 1f;
		
		_tween.duration = TWEEN_ALPHA_DURATION_START;
		_tween.PlayForward();
		_tween.onFinished.Add(new EventDelegate(OnFinishShow));

		_tween.enabled = true;
	}

	private void OnFinishShow()
	{
		_tween.duration = TWEEN_ALPHA_DURATION_FINISH;
		_tween.PlayReverse();
		// Clearing first keeps OnFinishShow from running again when the reverse play ends, so only
		// OnFinishHide fires then.
		_tween.onFinished.Clear();
		_tween.onFinished.Add(new EventDelegate(OnFinishHide));
	}

	private void OnFinishHide()
	{
		onFinishAlfaTween(gameObject);
	}
}
