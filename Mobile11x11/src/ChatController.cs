/*
 * Keeps the session's chat history, storing incoming messages only if they fit the player's
 * alliance state. Init subscribes to the chat and alliance events and OnDelete removes those
 * listeners. Each accepted message is appended to the list and, if a ChatLayout exists, passed on
 * to it, while a newly created ChatLayout replays MessageEvents. Leaving an alliance drops
 * alliance messages and events, and joining or creating one drops recruitment ads.
 */
using System.Collections.Generic;
using selrizo;
using Mobile11x11;
using UnityEngine;

public class ChatController : Singleton<ChatController> {
	private List<ChatMessage> _events;

	public ChatController()
	{
		_events = new List<ChatMessage>();
	}

	public void Init()
	{
		EventManager.Instance.addEventListener(InGameEvent.CHAT_MESSAGE_RECIEVED, RecievedMessage);

		EventManager.Instance.addEventListener(InGameEvent.UI_YOU_LEAVE_ALLIANCE, RemoveAllianceMessages);
		EventManager.Instance.addEventListener(InGameEvent.UI_YOU_WAS_KICKED_FROM_ALLIANCE, RemoveAllianceMessages);
		EventManager.Instance.addEventListener(InGameEvent.UI_YOUR_ALLIANCE_WAS_DISBANDED, RemoveAllianceMessages);

		EventManager.Instance.addEventListener(InGameEvent.UI_YOU_WERE_ACCEPTED_TO_ALLIANCE, RemoveAdsMessages);
        EventManager.Instance.addEventListener(InGameEvent.SFS_ALLIANCE_WAS_CREATED, RemoveAdsMessages);
	}

	public override void OnDelete ()
	{
		EventManager.Instance.removeEventListener(InGameEvent.CHAT_MESSAGE_RECIEVED, RecievedMessage);

		EventManager.Instance.removeEventListener(InGameEvent.UI_YOU_LEAVE_ALLIANCE, RemoveAllianceMessages);
		EventManager.Instance.removeEventListener(InGameEvent.UI_YOU_WAS_KICKED_FROM_ALLIANCE, RemoveAllianceMessages);

		EventManager.Instance.removeEventListener(InGameEvent.UI_YOU_WERE_ACCEPTED_TO_ALLIANCE, RemoveAdsMessages);
		EventManager.Instance.removeEventListener(InGameEvent.UI_YOUR_ALLIANCE_WAS_DISBANDED, RemoveAllianceMessages);
        EventManager.Instance.removeEventListener(InGameEvent.SFS_ALLIANCE_WAS_CREATED, RemoveAdsMessages);
	}

	private void RecievedMessage(ExtentionBehaviour.CallEventArgs callEventArgs)
	{
		ChatMessage chatEvent = (ChatMessage)callEventArgs.Content;

        AllianceManager allianceManager = Globals.Instance.State.Alliance;

        // Ads are kept only while the player has no confirmed alliance; alliance messages and
        // events only when the player is a confirmed member of the alliance they name; COMMON
        // messages are dropped and any other type is kept.
        switch (chatEvent.type)
        {
            case ChatMessageType.ALLIANCE_ADS:
                if (allianceManager.Local.IsInited && !allianceManager.Local.WaitingForApprove) return;
                break;
            case ChatMessageType.ALLIANCE:
                if (!allianceManager.Local.IsInited || allianceManager.Local.WaitingForApprove || allianceManager.Local.ID != chatEvent.alliance_message.alliance_id) return;
                break;
            case ChatMessageType.ALLIANCE_EVENT:
                if (!allianceManager.Local.IsInited || allianceManager.Local.WaitingForApprove || allianceManager.Local.ID != chatEvent.alliance_event_message.alliance_id) return;
                break;
            case ChatMessageType.COMMON:
                return;
            default:
                break;
        }

        // Appending before notifying ChatLayout matters: it labels the new row with
        // MessageEvents.Count - 1, which is this message's index.
        _events.Add(chatEvent);

        if (ChatLayout.Instance != null)
            ChatLayout.Instance.AddMessage(chatEvent);
	}

	/// <summary>
	/// Returns the live list itself, so callers see later additions and removals.
	/// </summary>
	public List<ChatMessage> MessageEvents { get { return _events; } }

	private void RemoveAllianceMessages(ExtentionBehaviour.CallEventArgs arg)
	{
		_events.RemoveAll(MessagePredicate);
	}

	private void RemoveAdsMessages(ExtentionBehaviour.CallEventArgs arg)
	{
		_events.RemoveAll(AdsPredicate);
	}

	private static bool MessagePredicate(ChatMessage message)
	{
		return message.type == ChatMessageType.ALLIANCE || message.type == ChatMessageType.ALLIANCE_EVENT;
	}

	private static bool AdsPredicate(ChatMessage message)
	{
		return message.type == ChatMessageType.ALLIANCE_ADS;
	}
}
