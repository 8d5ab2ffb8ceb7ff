/*
 * Shows one alliance recruitment message in chat: emblem, title, sender, time, shirt, required
 * manager level and text, plus a button that opens the alliance profile. Awake builds the emblem
 * child, SetData fills every widget from the message, and OnMoreInfoClick reuses the stored
 * message.
 */
using Mobile11x11;
using Selravex;
using Selravex.UI;
using UnityEngine;

public class ChatAdsRow : BaseRow {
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
    [SerializeField]
    private SelravexUILabel managerLvlLabel;
    [SerializeField]
    private SelravexUILabel descriptionLabel;

    private AllianceLogo _logo;
    private selrizo.ChatMessage ev;

    /// <summary>
    /// Must run after Awake, since it writes to the logo Awake creates; emblem color slots 0, 1 and
    /// 2 take the background, first and second colors, each converted from an int.
    /// </summary>
    public void SetData(selrizo.ChatMessage chatEvent)
    {
        ev = chatEvent;

        _logo.LogoType = ev.ads_message.emblem.type;
        _logo.SetColor(0, SelravexUtils.IntToColor(ev.ads_message.emblem.background_color));
        _logo.SetColor(1, SelravexUtils.IntToColor(ev.ads_message.emblem.first_color));
        _logo.SetColor(2, SelravexUtils.IntToColor(ev.ads_message.emblem.second_color));
        messageLabel.Format(ev.ads_message.alliance_title);
        nameLabel.text = ev.ads_message.common_message.sender_display_name;
        timeLabel.text = Globals.Instance.TimeInfo.LocalTimeFormat(ev.ads_message.common_message.date);
        shirt.SetType(ev.ads_message.common_message.tshirt.type);
        shirt.SetPrimaryColor(SelravexUtils.IntToColor(ev.ads_message.common_message.tshirt.primary_color));
        shirt.SetSecondaryColor(SelravexUtils.IntToColor(ev.ads_message.common_message.tshirt.secondary_color));
        shirt.SetThirdColor(SelravexUtils.IntToColor(ev.ads_message.common_message.tshirt.ternary_color));
        managerLvlLabel.text = ev.ads_message.min_manager_level.ToString();
        descriptionLabel.text = ev.ads_message.common_message.text;

        // Refreshes the line's anchors once all labels hold their new text.
        line.ResetAndUpdateAnchors();
    }

    private void Awake()
    {
        _logo = SelravexUtils.AddChild<AllianceLogo>(gameObject, GlobalVars.AllianceLogoPath);
        _logo.BgType = AllianceLogo.BackgroundType.Square;
        _logo.SetSize(168);
        _logo.transform.localPosition = new Vector3(-420, 39);
    }

    void Start()
    {

    }

    public void OnMoreInfoClick()
    {
        // The first GUILD_HOUSE found below level 1 shows a notice and stops; otherwise the
        // profile of the ad's alliance opens.
        foreach (var building in Globals.Instance.State.Buildings)
        {
            if (building.Type == eBuildingType.GUILD_HOUSE && (int)building.Level < 1)
            {
                Utils.ShowMessageDialog("", "alliance_house_not_build", true);
                return;
            }
        }
        AllianceProfileDialog.Show(ev.ads_message.alliance_id);
    }
}
