/*
 * Shows the on-screen banner for goals, time outs and walkovers during a replay. Init subscribes
 * to those event types on ReplayGameEventObserver and precomputes which text alias each global
 * frame shows. When an event arrives, the alias for the current frame is displayed and hidden
 * again after four seconds. Init needs ReplayDataController and ReplayTimeController ready, since
 * it reads every frame.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using Library11x11;
using Viewer.GameEvents;
using Viewer.UI;
using Selravex.UI;

namespace ViewerReplay
{
	public class ReplayGameMessage : MonoBehaviourSingleton<ReplayGameMessage>, IGameEventListener
	{		
		[SerializeField]
		private GameObject _textObj;
		[SerializeField]
		private SelravexUILabel _label;

        private Dictionary<int, string> _messages = new Dictionary<int, string>();

		public ReplayGameMessage(): base(false){}

		public void Init()
		{
			_label.Alias = ViewerGameMessage.goalAlias;
			_textObj.SetActive(false);
			ReplayGameEventObserver.Instance.AddListener(GameEventType.TIME_OUT, this);
			ReplayGameEventObserver.Instance.AddListener(GameEventType.GAMEPLAY_RESULT, this);
			ReplayGameEventObserver.Instance.AddListener(GameEventType.WALKOVER, this);
			InitMessage();
		}
		
		/// <summary>
		/// Ignores the event itself and looks up the alias for the current frame; a frame missing
		/// from _messages throws KeyNotFoundException.
		/// </summary>
		public void InitEvent(AbstractGameEvent _event)
		{
			ShowLabel(_messages[ReplayTimeController.Instance.Frame]);
		}

		private void ShowLabel(string alias)
        {
			_label.Alias = alias;
            if (alias == ViewerGameMessage.timeOutAlias)
            {
                _label.fontSize = ViewerGameMessage.TIMEOUT_FONT_SIZE;
            }
            else if (alias == ViewerGameMessage.endGameAlias)
            {
                _label.fontSize = ViewerGameMessage.END_GAME_FONT_SIZE;
            }
            else
            {
                _label.fontSize = ViewerGameMessage.GOAL_FONT_SIZE;
            }
 
			// Falls back to the first child when the serialized object is not assigned.
			if (_textObj == null)
				_textObj = transform.GetChild (0).gameObject;
            _textObj.SetActive(true);

			// Cancels a pending hide so a new message stays up for its full four seconds.
			this.StopAllCoroutines();
			StartCoroutine(HideLabel(4f));
		}
		
		private IEnumerator HideLabel(float dt)
		{
			yield return new WaitForSeconds(dt);
			_textObj.SetActive(false);
		}
		
		/// <summary>
		/// Walks frames from last to first, so the final TIME_OUT gets the end-game alias and every
		/// earlier one the time-out alias. With TIME_OUT at frames 500 and 1000, frame 1000 shows
		/// end of game and frame 500 shows time out. A frame holding two of these events makes
		/// Dictionary.Add throw.
		/// </summary>
		private void InitMessage()
		{
			string endGameAlias = ViewerGameMessage.endGameAlias;
			for (int i = ReplayTimeController.Instance.TottalCountGameFrame; i >= 0 ; i--) 
			{
				foreach(var gEvents in ReplayDataController.Instance.GetFrameByNumber(i).GameEvents)
				{
					if(gEvents.EventType == GameEventType.WALKOVER)
						_messages.Add(i, ViewerGameMessage.walkoverAlias);
					else if(gEvents.EventType == GameEventType.TIME_OUT)
					{
						_messages.Add(i, endGameAlias);
						endGameAlias = ViewerGameMessage.timeOutAlias;
					}
					
					else if(gEvents.EventType == GameEventType.GAMEPLAY_RESULT)
						_messages.Add(i, ViewerGameMessage.goalAlias);
				}
			}
		}

	}
}
