/*
 * Fills one chat row from a ChatMessage: SetData picks text, sender name, local time and a
 * three-colour shirt from the fields that match the message type, then re-anchors the line sprite.
 * ChatLayout creates these rows for alliance messages and names each one by its index, so the
 * table keeps them in arrival order.
 */
using Mobile11x11;
using Selravex;
using Selravex.UI;
using UnityEngine;

/// <summary>
/// Chat row for a plain or alliance text message; both carry the same sender, text, time and shirt
/// fields.
/// </summary>
public class ChatMessageRow : BaseRow {
    /// <summary>
    /// These references are set in the Unity inspector and must be assigned before SetData runs.
    /// </summary>
    [SerializeField]
    private SelravexUILabel messageLabel;
    [SerializeField]
    private SelravexUILabel nameLabel;
    [SerializeField]
    private SelravexUILabel timeLabel;
    [SerializeField]
    private ShirtCell shirt;
    [SerializeField]
    private SelravexUISprite line;
    
    /// <summary>
    /// The nested message for the branch must be non-null; an ALLIANCE message without
    /// alliance_message fails before any label changes.
    /// </summary>
    public void SetData(selrizo.ChatMessage chatEvent)
    {
        // Common messages read their fields directly; alliance messages read them from the nested
        // common_message.
        switch (chatEvent.type)
        {
            case selrizo.ChatMessageType.COMMON:
                messageLabel.text = chatEvent.common_message.text;
                nameLabel.text = chatEvent.common_message.sender_display_name;
                // The date is shown in the player's local format, the same way event rows show
                // their time.
                timeLabel.text = Globals.Instance.TimeInfo.LocalTimeFormat(chatEvent.common_message.date);
                shirt.SetType(chatEvent.common_message.tshirt.type);
                // Shirt colours arrive as ints and are turned into Unity colours; ternary_color
                // fills the third colour slot.
                shirt.SetPrimaryColor(SelravexUtils.IntToColor(chatEvent.common_message.tshirt.primary_color));
                shirt.SetSecondaryColor(SelravexUtils.IntToColor(chatEvent.common_message.tshirt.secondary_color));
                shirt.SetThirdColor(SelravexUtils.IntToColor(chatEvent.common_message.tshirt.ternary_color));
                // Called last, so the line is anchored after every label holds its new text.
                line.ResetAndUpdateAnchors();
                break;
            case selrizo.ChatMessageType.ALLIANCE:
                messageLabel.text = chatEvent.alliance_message.common_message.text;
                nameLabel.text = chatEvent.alliance_message.common_message.sender_display_name;
                timeLabel.text = Globals.Instance.TimeInfo.LocalTimeFormat(chatEvent.alliance_message.common_message.date);
                shirt.SetType(chatEvent.alliance_message.common_message.tshirt.type);
                shirt.SetPrimaryColor(SelravexUtils.IntToColor(chatEvent.alliance_message.common_message.tshirt.primary_color));
                shirt.SetSecondaryColor(SelravexUtils.IntToColor(chatEvent.alliance_message.common_message.tshirt.secondary_color));
                shirt.SetThirdColor(SelravexUtils.IntToColor(chatEvent.alliance_message.common_message.tshirt.ternary_color));
                line.ResetAndUpdateAnchors();
                break;
            // Any other type leaves the row's labels as they are.
            default:
                break;
        }
    }
}
