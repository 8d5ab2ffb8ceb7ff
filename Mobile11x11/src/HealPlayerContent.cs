/*
 * Shows one injured player in the heal dialog: a big avatar, the injury type, the remaining heal
 * time and, when staff can heal the player, the cost to finish healing and the free healings left.
 * Init must run first, because Player and every update go through the avatar it creates. Heal time
 * and price are refreshed on each global timer tick; each listener is removed before it is added
 * and again in OnDestroy, so repeated UpdateData calls keep one registration each. The player's
 * rarity decides the background sprite, the stripes and the border colours.
 */
using selrizo;
using Mobile11x11;
using Selravex.UI;
using Selravex.Utils;
using UnityEngine;
using System.Collections;
using Selravex;

public class HealPlayerContent : MonoBehaviour
{
    [Header("Player")]
    [SerializeField]
    private SelravexUISprite playerContainer;
    [SerializeField]
    private SelravexUISprite _playerBg;
    [SerializeField]
    private SelravexUISprite _lines;
    [SerializeField]
    private SelravexUISprite _coloredBorder;

    [Header("Injury")]
    [SerializeField]
    private GameObject injuryInfoContainer;
    [SerializeField]
    private SelravexUILabel playerNameLabel;
    [SerializeField]
    private SelravexUILabel injuryLabel;

    [Header("Time")]
    [SerializeField]
    private GameObject timeContainer;
    [SerializeField]
    private SelravexUILabel healTimeValue;

    [Header("Heal")]
    [SerializeField]
    private GameObject healInfoContainer;
    [SerializeField]
    private SelravexUILabel injuryPriceTextLabel;
    [SerializeField]
    private SelravexUILabel injuryPriceValueLabel;
    [SerializeField]
    private SelravexUILabel injuryCountLabel;
    [SerializeField]
    private SelravexUILabel healInfoText;

    private HealPlayerDialog _dlg;
    private PlayerAvatar _avatar;

    /// <summary>
    /// Set only in Init; UpdateData reads it to choose the after-match layout.
    /// </summary>
    private bool _afterMatch;
    public bool AfterMatch 
    {
        get { return _afterMatch; }
    }

    public Player Player
    {
        // Throws before Init, because the avatar is created there.
        get { return _avatar.Player; }
    }

    private void OnDestroy()
    {
        // Both tick handlers are removed, so the global timer stops calling them once this
        // component is gone.
        GlobalTimer.Instnce.removeEventListener(GlobalTimer.EVENT_TICK, UpdatePrice);
        GlobalTimer.Instnce.removeEventListener(GlobalTimer.EVENT_TICK, UpdateHealTime);
    }

    public void Init(HealPlayerDialog dlg, Player player, bool afterMatch = false)
    {
        _dlg = dlg;
        _afterMatch = afterMatch;

        playerNameLabel.text = player.GetFullName();

        _avatar = SelravexUtils.AddChild<PlayerAvatar>(playerContainer.gameObject, GlobalVars.PlayerAvatarBigPath);
        _avatar.RemoveStaminaBar();
        _avatar.Type = PlayerAvatar.eType.BIG;
        _avatar.InjuryIcon.height = 90;
        _avatar.InjuryIcon.transform.localPosition = new Vector3(-78f, 118f);
        _avatar.Player = player;

        _avatar.transform.localScale = new Vector3(1.1f, 1.1f, 1f);

        UpdateData();
    }

    public void UpdateData()
    {
        // After a match, the labels move to fixed y values and either the heal block or a
        // description text is shown. Otherwise only the time block is hidden, and the heal block
        // keeps whatever active state it already has.
        if(_afterMatch)
        {
            injuryLabel.Alias = (Player.Injury == InjuryType.HEAVY) ? "player_heavy_injury" : "player_light_injury";
            injuryLabel.transform.localPosition = new Vector3(injuryLabel.transform.localPosition.x, 40);
            playerNameLabel.transform.localPosition = new Vector3(playerNameLabel.transform.localPosition.x, 40);

            eShopProblems problem = eShopProblems.E_NONE;

            // Only the returned flag picks the layout here; the reason written to problem is not
            // read.
            if (Globals.Instance.CkPlayerHealAvailabilityBySpec(Player, out problem))
            {
                healInfoContainer.gameObject.SetActive(true);
                healInfoContainer.transform.localPosition = new Vector3(healInfoContainer.transform.localPosition.x, -80);
                injuryInfoContainer.transform.localPosition = new Vector3(injuryInfoContainer.transform.localPosition.x, 90);

                InitHealInfo(false);
            }
            else
            {
                healInfoContainer.gameObject.SetActive(false);
                injuryInfoContainer.transform.localPosition = new Vector3(injuryInfoContainer.transform.localPosition.x, 110);
                // With no heal available, the text takes the surgeon or doctor description by
                // injury severity in place of the price block.
                InitHealInfo(true);
            }

            InitTime(true);
        }
        else
        {
            InitTime(false);
        }

        SetupRarity();


        // The listener is removed whether or not it is added again, so an earlier registration is
        // dropped when the heal block is now hidden, and no listener is registered twice.
        GlobalTimer.Instnce.removeEventListener(GlobalTimer.EVENT_TICK, UpdatePrice);
        if (healInfoContainer.activeSelf)
        {
            UpdateCount();
            UpdatePrice();
            GlobalTimer.Instnce.addEventListener(GlobalTimer.EVENT_TICK, UpdatePrice);

            // Formatting the price label is put off by one frame in FormatPrice.
            StartCoroutine(FormatPrice());
        }
    }

    private void InitTime(bool hasTime)
    {
        timeContainer.SetActive(hasTime);
        if (hasTime)
        {
            UpdateHealTime();
            // Removing before adding keeps a single registration across repeated calls.
            GlobalTimer.Instnce.removeEventListener(GlobalTimer.EVENT_TICK, UpdateHealTime);
            GlobalTimer.Instnce.addEventListener(GlobalTimer.EVENT_TICK, UpdateHealTime);
        }
    }

    private void InitHealInfo(bool hasText)
    {
        healInfoText.gameObject.SetActive(hasText);
        if (hasText)
        {
            healInfoText.Alias = (Player.Injury == InjuryType.HEAVY) ? "surgeon_description" : "doctor_description";

            // Widens the text to at least the name width plus the injury label's left anchor
            // offset plus its width, for example 200 + 20 + 150 = 370; it never narrows the text.
            healInfoText.width = Mathf.Max(healInfoText.width, playerNameLabel.width + (int)injuryLabel.leftAnchor.absolute + injuryLabel.width);
        }
    }

    private void SetupRarity()
    {
        // Skips styling when the avatar has no player.
        if (Player != null)
        {
            PlayerRarity rarity = Globals.Instance.Parms.RarityParams.GetPlayerRarityById(Player.RarityId);
            if (rarity.Rarity != eRarity.REGULAR)
            {
                _lines.gameObject.SetActive(true);
                _coloredBorder.gameObject.SetActive(true);
                // The default stripe colour is set first; only black overrides it.
                _lines.color = RarityParams.DEFAULT_STRIPES_COLOR;
                switch (rarity.Rarity)
                {
                    case eRarity.BLACK:
                        _playerBg.spriteName = "cell_back_black";
                        _lines.color = RarityParams.BLACK_STRIPES_COLOR;
                        break;
                    case eRarity.PURPLE:
                        _playerBg.spriteName = "cell_back_purple";
                        break;
                    // Other non-regular rarities keep the plain background sprite but still take
                    // the rarity's border and background colours.
                    default:
                        _playerBg.spriteName = "player_bg";
                        break;
                }

                _coloredBorder.color = rarity.BorderColor;
                _playerBg.color = rarity.BgColor;
            }
            else
            {
                _playerBg.spriteName = "player_bg";
                _playerBg.color = Color.white;
                _lines.gameObject.SetActive(false);
                _coloredBorder.gameObject.SetActive(false);
            }
        }
    }

    private IEnumerator FormatPrice()
    {
        // Yields one frame, so the label is formatted in a later frame than the one that activated
        // the heal block.
        yield return null;
        injuryPriceTextLabel.Format("money_icon_big");
        injuryPriceValueLabel.UpdateAnchors();
    }

    public void UpdateCount()
    {
        if (Player.Injury == InjuryType.HEAVY)
        {
            // Heavy injuries draw on surgeons and others on doctors; the count shows as
            // available/max, for example "2/3".
            injuryCountLabel.text = Globals.Instance.State.Staff.Surgeons.HealingsAvailable + "/" + Globals.Instance.State.Staff.Surgeons.HealingsMax;
        }
        else
        {
            injuryCountLabel.text = Globals.Instance.State.Staff.Doctors.HealingsAvailable + "/" + Globals.Instance.State.Staff.Doctors.HealingsMax;
        }
    }

    /// <summary>
    /// The default null argument lets this method serve both as a tick handler and as a direct
    /// call.
    /// </summary>
    private void UpdatePrice(ExtentionBehaviour.CallEventArgs args = null)
    {
        injuryPriceValueLabel.text = Player.FinishHealingCost.ToString();
    }

    private void UpdateHealTime(ExtentionBehaviour.CallEventArgs args = null)
    {
        Utils.FormatTime(Player.InjuryTimeLeft, healTimeValue, "time", true);
    }
}
