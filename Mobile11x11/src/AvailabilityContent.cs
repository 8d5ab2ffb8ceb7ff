/*
 * Fills a panel with an icon and text explaining which shop requirement is not met. Setting Type
 * chooses one layout by testing the problem flags in a fixed priority order. The VIP layout reads
 * need, so need must be assigned before Type.
 */
using Mobile11x11;
using Selravex.UI;
using System;
using UnityEngine;

public class AvailabilityContent : MonoBehaviour
{
    /// <summary>
    /// Used only by the VIP layout, as the badge sprite name and as the label's format argument.
    /// </summary>
    [NonSerialized]
    public float need = 0;

    [SerializeField]
    private SelravexUISprite icon;
    [SerializeField]
    private SelravexUILabel label;

    private void SetNotEnoughBoosters()
    {
        icon.spriteName = bonusIcon;
        icon.MakePixelPerfect();

        label.width = 900;
        label.Alias = "availability_bonus_free_text";
    }

    private void SetNotEnoughVipLevel()
    {
        icon.gameObject.SetActive(false);
        vipIcon.gameObject.SetActive(true);

        // The level number becomes the sprite name, for example need 3 gives "3".
        vipIcon.spriteName = need.ToString();

        label.Alias = "availability_vip_text";
        label.alignment = NGUIText.Alignment.Left;

        label.Format(need);
    }

    private void SetNotEnoughBuilder()
    {
        icon.gameObject.SetActive(false);

        label.Alias = "insufficient_builders";
    }
    
    private void SetNotEnoughCoach()
    {
        icon.gameObject.SetActive(false);

        label.Alias = "insufficient_coaches";
    }

    /// <summary>
    /// The money and XP layouts change only the icon and leave the label text as it is.
    /// </summary>
    private void SetNotEnoughResourcesMoney()
    {
        icon.spriteName = moneyIcon;
        icon.MakePixelPerfect();
    }

    private void SetNotEnoughResourcesXP()
    {
        icon.spriteName = xpIcon;
        icon.MakePixelPerfect();
    }

    const string bonusIcon = "booster_icon_big2";
    const string moneyIcon = "money_icon_big";
    const string xpIcon = "xp_icon_big";
    [SerializeField]
    private SelravexUISprite vipIcon;

    private Mobile11x11.eShopProblems _type;

    public Mobile11x11.eShopProblems Type
    {
        get
        {
            return _type;
        }
        // Only the first matching flag is shown. For example, boosters combined with money shows
        // only the boosters layout. With no matching flag, the value is stored and nothing
        // changes.
        set 
        {
            _type = value;

            // Не хватает кристаллов
            if ((_type & Mobile11x11.eShopProblems.E_NOT_ENOUGH_BOOSTERS) != 0)
            {
                SetNotEnoughBoosters();
            }
            // Не хватает вип левела
            else if ((_type & Mobile11x11.eShopProblems.E_NOT_ENOUGH_VIP_LEVEL) != 0)
            {
                SetNotEnoughVipLevel();
            }
            // Не хватает рабочих
            else if ((_type & Mobile11x11.eShopProblems.E_NOT_ENOUGH_BUILDER) != 0)
            {
                SetNotEnoughBuilder();
            }
            // Не хватает тренеров
            else if ((_type & Mobile11x11.eShopProblems.E_NOT_ENOUGH_COACH) != 0)
            {
                SetNotEnoughCoach();
            }
            // Не хватает ресурсов
            else if ((_type & Mobile11x11.eShopProblems.E_NOT_ENOUGH_RESOURCES_MONEY) != 0)
            {
                SetNotEnoughResourcesMoney();
            }

            else if ((_type & Mobile11x11.eShopProblems.E_NOT_ENOUGH_RESOURCES_XP) != 0)
            {
                SetNotEnoughResourcesXP();
            }
        }
    }
}
