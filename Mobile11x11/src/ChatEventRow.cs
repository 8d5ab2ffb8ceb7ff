/*
 * Shows one alliance event in chat, such as a member joining, leaving or changing role, along with
 * its time and the member's shirt.
 */
using Mobile11x11;
using Selravex;
using Selravex.UI;
using UnityEngine;

public class ChatEventRow : BaseRow
{
    [SerializeField]
    private SelravexUILabel nameLabel;
    [SerializeField]
    private SelravexUILabel timeLabel;
    [SerializeField]
    private ShirtCell shirt;

    public void SetData(selrizo.ChatMessage chatEvent)
    {
        // Each handled type picks a localization alias, formats it with the member name and sets a
        // color: green for join and role change, red for leave. Any other type leaves the name
        // label as it was.
        switch (chatEvent.alliance_event_message.type)
        {
            case selrizo.AllianceEventType.MEMBER_JOIN:
                nameLabel.Alias = "alliance_event_join";
                nameLabel.Format(chatEvent.alliance_event_message.member_name);
                nameLabel.color = new UnityEngine.Color32(161, 197, 87, 255);
                break;
            case selrizo.AllianceEventType.MEMBER_LEAVE:
                nameLabel.Alias = "alliance_event_leave";
                nameLabel.Format(chatEvent.alliance_event_message.member_name);
                nameLabel.color = new UnityEngine.Color32(201, 74, 89, 255);
                break;
            case selrizo.AllianceEventType.MEMBER_ROLE_CHANGED:
                nameLabel.Alias = "alliance_event_role";
                // For a role change, the new role's name is localized and passed as the second
                // format argument.
                nameLabel.Format(chatEvent.alliance_event_message.member_name, Localization.Get(chatEvent.alliance_event_message.new_role.ToString()).String);
                nameLabel.color = new UnityEngine.Color32(161, 197, 87, 255);
                break;
            default:
                break;
        }
        timeLabel.text = Globals.Instance.TimeInfo.LocalTimeFormat(chatEvent.alliance_event_message.date);
        // The shirt type and its three colors come from the event; the colors arrive as ints and
        // are converted.
        shirt.SetType(chatEvent.alliance_event_message.tshirt.type);
        shirt.SetPrimaryColor(SelravexUtils.IntToColor(chatEvent.alliance_event_message.tshirt.primary_color));
        shirt.SetSecondaryColor(SelravexUtils.IntToColor(chatEvent.alliance_event_message.tshirt.secondary_color));
        shirt.SetThirdColor(SelravexUtils.IntToColor(chatEvent.alliance_event_message.tshirt.ternary_color));
    }
}
