/*
 * Shows in-game notifications one at a time on the main screen. EventShowPanel queues the events
 * it hears while the main screen is active and no tutorial dialog is open. For the head of the
 * queue it spawns a message prefab, lets MessageEvent fill its label, and plays fade-in, fade-out
 * and fly-away tweens. OnEventShowEnd destroys the message, resets the tweens and shows the next
 * event; it is the only place that clears _showInProgress, so the queue waits until it is called.
 */
using Mobile11x11;
using CallEventArgs = ExtentionBehaviour.CallEventArgs;
using Selravex;
using UnityEngine;
using System.Collections.Generic;
using Selravex.UI;

namespace MainGUIEvents
{
	/// <summary>
	/// Base of the message prefabs; Init receives the event right after the prefab is created.
	/// </summary>
	public class BaseEvent : MonoBehaviour
	{        
		public virtual void Init(CallEventArgs evt)
		{
			
		}
	}
	
	public class MessageEvent : BaseEvent
	{
		[SerializeField]
		private SelravexUILabel _label;

		private CallEventArgs _event;

		/// <summary>
		/// _event is stored first because SetPlayerName reads its Content. p is used only in the
		/// player cases; the other cases cast Content to Building or Quest.
		/// </summary>
		public override void Init(CallEventArgs evt)
		{
			_event = evt;
			Player p = (evt.Content as Player);
			switch ((InGameEvent)evt.Event)
			{
			case InGameEvent.BUILDING_UPGRADE_END:
				_label.Alias = "event_building_upgrade_completed";
				_label.Format(Localization.Get((evt.Content as Building).Parm.Alias).String);
				break;
				
			case InGameEvent.PLAYER_TRAINING_END:
				_label.Alias = "event_player_training_finished";
				SetPlayerName(p.GetFullName());
				break;
				
			case InGameEvent.MASTER_CLASS_TRAINING_TIME_END:
				_label.Alias = "event_player_masterclass_finished";
				SetPlayerName(p.GetFullName());
				break;

			case InGameEvent.PLAYER_GET_COMBINATION:
				_label.Alias = "event_player_combination";
				SetPlayerName(p.GetFullName());
				break;
			case InGameEvent.QUEST_COMPLETE:
				Quest qst = (evt.Content as Quest);
				switch (qst.Type)
				{
				case selrizo.QuestType.DAILY:
					_label.Alias = "event_quest_complete";
					break;
					
				case selrizo.QuestType.ACHIEVEMENT:
					_label.Alias = "event_achievement_complete";
					break;
				}

				// Uses formatted localisation when the quest carries a replacement value, and a
				// plain lookup otherwise.
				string name = qst.NameReplacement != null ? Localization.Format(qst.Name, qst.NameReplacement) : Localization.Get(qst.Name);
				
				_label.Format(name);
				break;
			}
		}

		/// <summary>
		/// Formats the label with the shirt_small image and the name, then hides the label's first
		/// inline sprite. A ShirtCell showing the event's player is placed at that sprite's spot,
		/// shifted right by half the sprite's width.
		/// </summary>
		private void SetPlayerName(string playerName)
		{
			_label.Format("shirt_small", playerName);
			_label.ImagesInfo[0].Sprite.gameObject.SetActive(false);

			ShirtCell sc = SelravexUtils.AddChild<ShirtCell>(_label.gameObject, GlobalVars.ShirtCellPath);
			sc.Align = CellDataAlign.Center;
			sc.UpdateAlign();
			sc.Data = _event.Content;

			SelravexUISprite temp = _label.ImagesInfo[0].Sprite;
			sc.transform.localPosition = new Vector3(temp.transform.localPosition.x + temp.width / 2, temp.transform.localPosition.y);
		}
	}
}

public class EventShowPanel : MonoBehaviour
{   
	[SerializeField]
	private UIPanel _movableBlock;
	
	private Queue<CallEventArgs> _events;
	private bool _showInProgress;

	private void Start()
	{
		_events = new Queue<CallEventArgs>();

		EventManager.Instance.addEventListener(InGameEvent.PLAYER_GET_COMBINATION, AddEvent);
		EventManager.Instance.addEventListener(InGameEvent.PLAYER_TRAINING_END, AddEvent);
		EventManager.Instance.addEventListener(InGameEvent.MASTER_CLASS_TRAINING_TIME_END, AddEvent);
		EventManager.Instance.addEventListener(InGameEvent.BUILDING_UPGRADE_END, AddEvent);
		EventManager.Instance.addEventListener(InGameEvent.QUEST_COMPLETE, AddEvent);
		EventManager.Instance.addEventListener(InGameEvent.SCREEN_CHANGE_TO_MAIN_SCREEN, SetUpdateEvents);

		// The components are taken in their order on the block: the first TweenAlpha fades in and
		// the second fades out, so the block needs at least two.
		TweenAlpha[] tweens = _movableBlock.GetComponents<TweenAlpha>();
		_startUnfadeTween = tweens[0];
		_endFadeTween = tweens[1];
		_endFlyAwayTween = _movableBlock.GetComponent<TweenPosition>();

		// Starting on the main screen also schedules a replay of held-back events, just as the
		// screen-change event would.
		if (GameManager.Instance.CurrentState.state == eGameState.E_MAIN_SCREEN)
		{
			SetUpdateEvents(null);
		}
	}
	
	private bool _updateEventsNextFrame;
	private void Update()
	{
		if (_updateEventsNextFrame)
		{
			UpdateEvents();
			_updateEventsNextFrame = false;
		}
	}
	
	/// <summary>
	/// Defers the replay to the next Update instead of running it inside the event callback.
	/// </summary>
	private void SetUpdateEvents(CallEventArgs args)
	{
		_updateEventsNextFrame = true;
	}
	
	/// <summary>
	/// Quest completion events are skipped, and ClearDelayedEvents then empties the whole list, so
	/// they are not replayed later either.
	/// </summary>
	private void UpdateEvents()
	{
		// Copy list without showen quests and achievements
		foreach (CallEventArgs cea in EventManager.Instance.DelayedEvents)
		{
			if (cea.Event != (int)InGameEvent.QUEST_COMPLETE)
			{
				AddEvent(cea);
			}
		}
		EventManager.Instance.ClearDelayedEvents();
	}
	
	/// <summary>
	/// Events that arrive off the main screen, or while a TutorialDialog is open, are not queued.
	/// </summary>
	public void AddEvent(CallEventArgs evt)
	{
		if (GameManager.Instance.CurrentState.state == eGameState.E_MAIN_SCREEN && !IsTutorShowing())
		{
			_events.Enqueue(evt);
			ShowEvents();
		}
	}

	private bool IsTutorShowing()
	{
		return SelravexUIRoot.Instance.GetModuleComponent<TutorialDialog>() != null;
	}
	
	private void ShowEvents()
	{
		if (!_showInProgress)
		{
			ShowNextEvent();
		}
	}
	
	private void ShowNextEvent()
	{
		if (_events.Count > 0)
		{
			ShowEvent(_events.Dequeue());
		}
	}

	private MainGUIEvents.BaseEvent _currentEvent;
	private TweenAlpha _startUnfadeTween;
	private TweenAlpha _endFadeTween;
	private TweenPosition _endFlyAwayTween;
	/// <summary>
	/// The tweens belong to the movable block, not to the message prefab, and each new message
	/// plays them forward from their reset state.
	/// </summary>
	private void ShowEvent(CallEventArgs evt)
	{
		_showInProgress = true;
		
		string pathPrefab = string.Empty;
		
		switch((InGameEvent)evt.Event)
		{
		case InGameEvent.BUILDING_UPGRADE_END:
		case InGameEvent.PLAYER_TRAINING_END:
		case InGameEvent.PLAYER_GET_COMBINATION:
		case InGameEvent.MASTER_CLASS_TRAINING_TIME_END:
		case InGameEvent.QUEST_COMPLETE:
			pathPrefab = GlobalVars.EventMessagePath;
			break;
		}

		_currentEvent = SelravexUtils.AddChild<MainGUIEvents.BaseEvent>(
			_movableBlock.gameObject, 
			pathPrefab);

		_currentEvent.Init(evt);

		_startUnfadeTween.PlayForward();
		_endFadeTween.PlayForward();
		_endFlyAwayTween.PlayForward();
	}

	/// <summary>
	/// Resetting and disabling the tweens returns the block to its start, so the next ShowEvent can
	/// play them again.
	/// </summary>
	public void OnEventShowEnd()
	{
		Destroy(_currentEvent.gameObject);
		
		_showInProgress = false;

		// Reset tween components
		_startUnfadeTween.ResetToBeginning();
		_endFadeTween.ResetToBeginning();
		_endFlyAwayTween.ResetToBeginning();
		_startUnfadeTween.enabled = false;
		_endFadeTween.enabled = false;
		_endFlyAwayTween.enabled = false;

		ShowNextEvent();
	}

	private void OnDestroy()
	{
		EventManager.Instance.removeEventListener(InGameEvent.PLAYER_GET_COMBINATION, AddEvent);
		EventManager.Instance.removeEventListener(InGameEvent.PLAYER_TRAINING_END, AddEvent);
		EventManager.Instance.removeEventListener(InGameEvent.MASTER_CLASS_TRAINING_TIME_END, AddEvent);
		EventManager.Instance.removeEventListener(InGameEvent.BUILDING_UPGRADE_END, AddEvent);
		EventManager.Instance.removeEventListener(InGameEvent.QUEST_COMPLETE, AddEvent);
		EventManager.Instance.removeEventListener(InGameEvent.SCREEN_CHANGE_TO_MAIN_SCREEN, SetUpdateEvents);
	}

	/// <summary>
	/// Drops only pending messages; a message already on screen plays to its end.
	/// </summary>
	public void ClearMessages()
	{
		_events.Clear();
	}
}
