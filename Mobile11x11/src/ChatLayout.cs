/*
 * Runs the chat panel: builds rows from ChatController's history and from new messages, keeps the
 * newest rows in view, shows either the input or a notice depending on alliance membership, and
 * sends typed text to the server. Awake registers this instance as Instance, replays stored
 * messages and subscribes to alliance events, after which ChatController calls AddMessage for each
 * new message. Joining or leaving an alliance toggles the input and clears all rows. OnDestroy
 * unsubscribes and clears Instance.
 */
using System.Collections.Generic;
using Selravex;
using Selravex.UI;
using Mobile11x11;
using UnityEngine;
using selrizo;

public class ChatLayout : ExtentionBehaviour
{
    private enum ChannelTab
    {
        ChannelGlobal,
        ChannelAlliance,
    }

    [SerializeField]
    private UIInput _inputField;
    [SerializeField]
    private UIButton _sendButton;
    [SerializeField]
    private SelravexUIScrollView _scrollView;
    [SerializeField]
    private UIDragScrollView _scrollViewMover;
    [SerializeField]
    private UITable _messagesTable;
    public UIButton BtnAllianceUnselected;
    [SerializeField]
    public UIWidget BtnAllianceelected;
    [SerializeField]
    public SelravexUILabel BtnAllianceLabel;
    [SerializeField]
    private GameObject _inputGO;
    [SerializeField]
    private GameObject _messageGO;

    /// <summary>
    /// Starts on the alliance tab; the tab decides whether sent text goes out as COMMON or
    /// ALLIANCE.
    /// </summary>
    private ChannelTab _channelTab = ChannelTab.ChannelAlliance;
    /// <summary>
    /// Visible height of the scroll area, read once in Awake and compared with the table's height
    /// to decide how far to scroll.
    /// </summary>
    private int _height;
    /// <summary>
    /// Scroll view position recorded the last time the content fitted without vertical scrolling;
    /// scroll targets are measured from it.
    /// </summary>
    private Vector3 _startPosition;

    private static ChatLayout _instance = null;
    public static ChatLayout Instance { get { return _instance; } }

    private void Awake()
    {
        _instance = this;
        _height = _scrollViewMover.GetComponent<UIWidget>().height;
        AllianceManager allianceManager = Globals.Instance.State.Alliance;
        // Without a confirmed alliance the input is hidden and the notice shown; confirmed members
        // get the input.
        if (!allianceManager.Local.IsInited || allianceManager.Local.WaitingForApprove)
        {
            _inputGO.SetActive(false);
            _messageGO.SetActive(true);
        }
        else
        {
            _inputGO.SetActive(true);
            _messageGO.SetActive(false);
        }

        // Replays the history stored while no layout existed.
        if (ChatController.Instance.MessageEvents.Count > 0)
        {
            AddMessage(ChatController.Instance.MessageEvents);
        }

        EventManager.Instance.addEventListener(InGameEvent.UI_YOU_LEAVE_ALLIANCE, OnLeaveAlliance);
        EventManager.Instance.addEventListener(InGameEvent.UI_YOU_WAS_KICKED_FROM_ALLIANCE, OnLeaveAlliance);
        EventManager.Instance.addEventListener(InGameEvent.UI_YOUR_ALLIANCE_WAS_DISBANDED, OnLeaveAlliance);
		EventManager.Instance.addEventListener(InGameEvent.UI_YOU_WERE_ACCEPTED_TO_ALLIANCE, OnJoinAlliance);
        EventManager.Instance.addEventListener(InGameEvent.SFS_ALLIANCE_WAS_CREATED, OnJoinAlliance);
    }

	void Start()
	{
		SelectTab();
	}

    public void SwitchToGlobal()
    {
        if (_channelTab == ChannelTab.ChannelAlliance)
        {
            _channelTab = ChannelTab.ChannelGlobal;
            SelectTab();
        }
    }

    /// <summary>
    /// Accepts either one ChatMessage or a List&lt;ChatMessage&gt;; any other type fails the cast.
    /// A single message is taken to be the last entry in ChatController's list and scrolls
    /// directly, while a list numbers rows by list index and scrolls with a spring.
    /// </summary>
    public void AddMessage(object data)
    {
        if (data is ChatMessage)
        {
            AddMessage((ChatMessage)data, ChatController.Instance.MessageEvents.Count - 1);
            UpdateScrollView();
        }
        else
        {
            List<ChatMessage> messages = (List<ChatMessage>)data;
            for (int i = 0; i < messages.Count; i++)
            {
                AddMessage(messages[i], i);
            }

            UpdateScrollView(true);
        }
    }

    /// <summary>
    /// Membership is checked again at display time: ads show only to non-members, alliance messages
    /// and events only to confirmed members, and COMMON or other types create no row.
    /// </summary>
    private void AddMessage(ChatMessage ev, int i)
    {
        ChatMessageRow droppedMessage = null;
        AllianceManager allianceManager = Globals.Instance.State.Alliance;
        switch (ev.type)
        {
            case ChatMessageType.ALLIANCE_ADS:
                if (!allianceManager.Local.IsInited || allianceManager.Local.WaitingForApprove)
                {
                    ChatAdsRow droppedAdsMessage = SelravexUtils.AddChild<ChatAdsRow>(_messagesTable.gameObject, GlobalVars.ChatAdsRowPath);
                    // Row names carry the index padded to five digits, e.g. 42 becomes "00042", so
                    // the names sort in the same order as the indices.
                    droppedAdsMessage.gameObject.name = i.ToString("00000");
                    droppedAdsMessage.SetData(ev);
                }
                break;
            case ChatMessageType.ALLIANCE:

                if (allianceManager.Local.IsInited && !allianceManager.Local.WaitingForApprove)
                {
                    droppedMessage = SelravexUtils.AddChild<ChatMessageRow>(_messagesTable.gameObject, GlobalVars.ChatMessageRowPath);
                    droppedMessage.gameObject.name = i.ToString("00000");
                    droppedMessage.SetData(ev);
                }
                break;
            case ChatMessageType.ALLIANCE_EVENT:

                if (allianceManager.Local.IsInited && !allianceManager.Local.WaitingForApprove)
                {
                    ChatEventRow droppedEventMessage = SelravexUtils.AddChild<ChatEventRow>(_messagesTable.gameObject, GlobalVars.ChatEventRowPath);
                    droppedEventMessage.gameObject.name = i.ToString("00000");
                    droppedEventMessage.SetData(ev);
                }
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Repositions the table first so its bounds are current. If the content fits without vertical
    /// scrolling, the view is reset and that position remembered. With _height 600 and a table 900
    /// high, offset is 300 and the target becomes _startPosition minus (0, 300, 0).
    /// </summary>
    private void UpdateScrollView(bool useSpringPanel = false)
    {
        if (_scrollView.panel == null)
            return;

        _messagesTable.Reposition();

        if (!_scrollView.shouldMoveVertically)
        {
            _scrollView.ResetPosition();
            _startPosition = _scrollView.transform.localPosition;
        }

        Bounds bound = NGUIMath.CalculateRelativeWidgetBounds(_messagesTable.transform);

        if (bound.size.y > _height)
        {
            var offset = (int)(bound.size.y) - _height;
            Vector3 move = _startPosition - new Vector3(0, offset, 0);
            if (useSpringPanel)
            {
                // SpringPanel animates toward the target with strength 10, while the other branch
                // moves there at once by the difference.
                SpringPanel.Begin(_scrollView.gameObject, move, 10);
            }
            else
            {
                _scrollView.MoveRelative(move - _scrollView.transform.localPosition);
            }
        }
    }

    private void OnEnable()
    {
        // Recomputes the scroll position when the panel is enabled again, but only if rows exist.
        if (_messagesTable.transform.childCount > 0)
        {
            UpdateScrollView();
        }
    }

    public void OnClickSendButton()
    {
        MonoBehaviourSingleton<SoundManager>.Instance.PlayFX(GlobalVars.SoundButtonClick);
        SendMessage();
    }

    public void OnClickGlobalButton()
    {
        MonoBehaviourSingleton<SoundManager>.Instance.PlayFX(GlobalVars.SoundButtonClick);

        _channelTab = ChannelTab.ChannelGlobal;

        SelectTab();
    }

    public void OnClickClanButton()
    {
        // Same guild house check as in ChatAdsRow: a GUILD_HOUSE below level 1 blocks the alliance
        // tab with a notice.
        foreach (var building in Globals.Instance.State.Buildings)
        {
            if (building.Type == eBuildingType.GUILD_HOUSE && (int)building.Level < 1)
            {
                Utils.ShowMessageDialog("", "alliance_house_not_build", true);
                return;
            }
        }

        AllianceManager allianceManager = Globals.Instance.State.Alliance;
        // Non-members get the join dialog instead of the tab, and the click sound plays only on
        // the member path.
        if (!allianceManager.Local.IsInited || allianceManager.Local.WaitingForApprove)
        {
            JoinAllianceDialog.Show();
            return;
        }

        MonoBehaviourSingleton<SoundManager>.Instance.PlayFX(GlobalVars.SoundButtonClick);

        _channelTab = ChannelTab.ChannelAlliance;

        SelectTab();
    }

    private void SelectTab()
    {
    }

    private void SendMessage()
    {
        // Empty input sends nothing, but the field is still cleared; on Android focus is also
        // removed.
        if (_inputField.value.Length > 0)
        {
            Debug.Log("SendMessage:" + _inputField.value);
            SFSllxll.Instance.SendServerMessage(_inputField.value, _channelTab == ChannelTab.ChannelGlobal ? ChatMessageType.COMMON : ChatMessageType.ALLIANCE);
        }
        _inputField.value = string.Empty;
        if (Application.platform == RuntimePlatform.Android)
        {
            _inputField.RemoveFocus();
        }
    }

    private void OnLeaveAlliance(CallEventArgs arg)
    {
        _inputGO.SetActive(false);
        _messageGO.SetActive(true);
        ClearChat();
    }

    private void OnJoinAlliance(CallEventArgs arg)
    {
        _inputGO.SetActive(true);
        _messageGO.SetActive(false);
        ClearChat();
    }

    private void ClearChat()
    {
        Transform transform = _messagesTable.transform;
        // Unity's Destroy is deferred until later in the frame, so the children stay in place
        // while the loop indexes them.
        for (int i = 0; i < transform.childCount; i++)
        {
            Destroy(transform.GetChild(i).gameObject);
        }
        _messagesTable.Reposition();

        // Flags the scroll view to reset its position now that the table is empty.
        _scrollView.ForceResetPosition = true;
    }

    protected override void OnDestroy()
    {
        EventManager.Instance.removeEventListener(InGameEvent.UI_YOU_LEAVE_ALLIANCE, OnLeaveAlliance);
        EventManager.Instance.removeEventListener(InGameEvent.UI_YOU_WAS_KICKED_FROM_ALLIANCE, OnLeaveAlliance);
        EventManager.Instance.removeEventListener(InGameEvent.UI_YOU_WERE_ACCEPTED_TO_ALLIANCE, OnJoinAlliance);
        EventManager.Instance.removeEventListener(InGameEvent.UI_YOUR_ALLIANCE_WAS_DISBANDED, OnLeaveAlliance);
        EventManager.Instance.removeEventListener(InGameEvent.SFS_ALLIANCE_WAS_CREATED, OnJoinAlliance);

        // Clearing Instance stops ChatController from forwarding messages to a destroyed layout.
        _instance = null;
        base.OnDestroy();
    }
}
