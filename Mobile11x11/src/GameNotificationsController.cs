/*
 * Shows a stack of on-screen notification rows for match events. It registers with
 * GameEventObserver for nine event types in Start and unregisters from the same nine in OnDestroy.
 * Each event that passes the ShowEvent check creates a row under this object and slides it from
 * _startPos to _endPos. Every row already on screen moves 130 units higher. When a row's alpha
 * tween ends, the row is removed from the list, unhooked and destroyed.
 */
using UnityEngine;
using Viewer.GameEvents;
using ViewerReplay;
using Library11x11;
using System.Collections.Generic;

public class GameNotificationsController : MonoBehaviour, IGameEventListener {
	[SerializeField]
	GameObject _eventRow;

	[SerializeField]
	Transform _startPos;
	[SerializeField]
	Transform _endPos;

	/// <summary>
	/// Rows on screen, newest first: InitEvent adds at the head and walks forward through the older
	/// rows.
	/// </summary>
	LinkedList<Transform> _activeEventRow = new LinkedList<Transform>();

	void Start() {
		// The prefab loaded here replaces any value assigned to the serialized field in the
		// Inspector.
		_eventRow = GlobalLoad.Get<GameObject>(GlobalVars.ViewerGameEventRow);
		AddListener();
	}
	
	protected virtual void AddListener() {
		GameEventObserver.Instance.AddListener(GameEventType.Goal, this);
		GameEventObserver.Instance.AddListener(GameEventType.Injury, this);
		GameEventObserver.Instance.AddListener(GameEventType.Replacement, this);
		GameEventObserver.Instance.AddListener(GameEventType.Substitution, this);
		GameEventObserver.Instance.AddListener(GameEventType.RedCard, this);
		GameEventObserver.Instance.AddListener(GameEventType.YellowCard, this);
		GameEventObserver.Instance.AddListener(GameEventType.CounterAttack, this);
		GameEventObserver.Instance.AddListener(GameEventType.HandToHand, this);
		GameEventObserver.Instance.AddListener(GameEventType.FreeKick, this);
	}

	#region IGameEventListener implementation
	public void InitEvent (AbstractGameEvent _event) {
		// Only these two event classes carry a ShowEvent flag, so any other AbstractGameEvent
		// subclass is always shown.
		if (_event is GameEvent && !(_event as GameEvent).ShowEvent) {
			return;
		}
		if (_event is GameEventForReplay && !(_event as GameEventForReplay).ShowEvent) {
			return;
		}

		GameObject row = NGUITools.AddChild(gameObject, _eventRow);
		row.GetComponent<Viewer.GameEvents.GameEventRow>().Init(_event);
		// onFinishAlfaTween depends on this subscription to remove and destroy the row later.
		row.GetComponent<EventTweenController>().onFinishAlfaTween += onFinishAlfaTween;

		var curNode = _activeEventRow.AddFirst(row.transform);
		TweenPosition _tween = curNode.Value.GetComponent<TweenPosition>();
		_tween.from = _startPos.localPosition;
		_tween.to = _endPos.localPosition;
		_tween.PlayForward();

		// Each older row restarts from the target of its last tween and goes 130 higher; a row
		// resting at y=0 moves to 130, then to 260 on the next event.
		var nextNode = curNode.Next;
		while(nextNode != null) {
			_tween = nextNode.Value.GetComponent<TweenPosition>();

			var tmp = _tween.to;
			// The reset comes before the new endpoints are set, so PlayForward starts from the
			// row's current resting place.
			_tween.ResetToBeginning();
			_tween.from = tmp;
			_tween.to = tmp;
			_tween.to.y += 130f;
			_tween.PlayForward();
			nextNode = nextNode.Next;
		}
	}
	#endregion

	void onFinishAlfaTween( GameObject obj ) {
		_activeEventRow.Remove( obj.transform );
		// The handler is unhooked before Destroy so the controller no longer refers to this
		// handler.
		obj.GetComponent<EventTweenController>().onFinishAlfaTween -= onFinishAlfaTween;
		Destroy( obj );
	}

	void OnDestroy() {
		RemoveListener();
	}

	protected virtual void RemoveListener() {
		GameEventObserver.Instance.RemoveListener(GameEventType.Goal, this);
		GameEventObserver.Instance.RemoveListener(GameEventType.Injury, this);
		GameEventObserver.Instance.RemoveListener(GameEventType.Replacement, this);
		GameEventObserver.Instance.RemoveListener(GameEventType.Substitution, this);
		GameEventObserver.Instance.RemoveListener(GameEventType.RedCard, this);
		GameEventObserver.Instance.RemoveListener(GameEventType.YellowCard, this);
		GameEventObserver.Instance.RemoveListener(GameEventType.CounterAttack, this);
		GameEventObserver.Instance.RemoveListener(GameEventType.HandToHand, this);
		GameEventObserver.Instance.RemoveListener(GameEventType.FreeKick, this);
	}
}
