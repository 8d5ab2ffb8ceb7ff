/*
 * A compact player cell. Init builds the avatar, perks, position, talent and flag widgets,
 * UpdateAlign places them relative to the shirt background, and ScaleUI can resize them. When an
 * injury bars the player from the field, SetUI shows a lock label and subscribes OnTimerTick to
 * the global timer so the label shows the remaining injury time; when the bar lifts, SetUI
 * unsubscribes and reruns UpdateUI. UpdateUI fades the cell depending on whether its shirt is
 * still in the cell and on the injury. A tutorial overlay fades in with ShowOwerlay and fades out
 * on the next tutorial hand-hide event.
 */
using System;
using UnityEngine;
using Selravex;
using Selravex.UI;
using Selravex.Utils;
using Mobile11x11;


public class PlayersGridSmallCell : PlayersGridCell
{
    /// <summary>
    /// Each factor moves a widget as it shrinks, by offset = (1 - scale) * factor. At scale 0.81
    /// the talent moves up by 0.19 * 1200 / 19 = 12 and the perks move down by 0.19 * 8000 / 190 =
    /// 8.
    /// </summary>
    private const float TalentPositionFactor = 1200f / 19f;
    private const float TalentPosY = 56f;

    private const float PerkPositionFactor = -8000f / 190f;
    private const float PerkPosY = -92f;

    /// <summary>
    /// For example, at scale 0.43 the position widget moves down by 0.57 * 2200 / 57 = 22.
    /// </summary>
    private const float PositionPositionFactor = -2200f / 57f;
    private const float PositionPosY = -95f;

    private const int NameFontSize = 33;
    /// <summary>
    /// Used by ScaleName. A factor of 1 keeps size 33, and a factor of 1.2 gives 33 * 1.1669 =
    /// 38.51, which rounds to 39.
    /// </summary>
    private const float NameFontSizeFactor = 0.8346253f;

    [SerializeField]
    private UIWidget _overlay;

    [SerializeField]
    private SelravexUISprite _fadeForeground;

    [SerializeField]
    private SelravexUILabel _lockLabel;

    protected override void Init()
    {
        // The base registration of player events runs first. The children built below are the ones
        // the base Player setter passes the player to.
        base.Init();

        ShirtInteraction.Cell = this;

        _avatar = SelravexUtils.AddChild<PlayerAvatar>(_shirtBack.gameObject, GlobalVars.PlayerAvatarSmallPath);
        SelravexUtils.AdjustDepth(Avatar.gameObject, NGUITools.CalculateNextDepth(_shirtBack.gameObject));
        _avatar.transform.localPosition = new Vector3(_shirtBack.width * 0.5f, -7.5f);
        _avatar.Type = PlayerAvatar.eType.SMALL;

        _avatar.InjuryIcon.height = 66;
        _avatar.InjuryIcon.transform.localPosition = new Vector3(-53, 106, 0);
        _avatar.CardIcon.height = 66;
        _avatar.CardIcon.transform.localPosition = new Vector3(64, 108.5f, 0);
        _avatar.SubstInArrow.height = 66;
        _avatar.SubstInArrow.transform.localPosition = new Vector3(-55, 108, 0);
        _avatar.SubstOutArrow.height = _avatar.SubstInArrow.height;
        _avatar.SubstOutArrow.transform.localPosition = _avatar.SubstInArrow.transform.localPosition;

        _perks = SelravexUtils.AddChild<PlayerPerks>(gameObject, GlobalVars.PlayerPerksPath);
        _perks.Type = PlayerPerks.eType.SMALL;
        _perks.AdjustDepth = 5;

        _position = SelravexUtils.AddChild<PlayerPosition>(gameObject, GlobalVars.PlayerPositionSmallPath);
        // Repositions whenever the position widget reports new data, because its width feeds the x
        // offset.
        _position.onDataUpdate += UpdatePosition;
        SelravexUtils.AdjustDepth(_position.gameObject, 5);

        _talent = SelravexUtils.AddChild<PlayerTalent>(gameObject, GlobalVars.PlayerTalentBigPath);
        SelravexUtils.AdjustDepth(_talent.gameObject, 5);

        _flag = SelravexUtils.AddChild<PlayerFlag>(gameObject, GlobalVars.PlayerFlagSmallPath);
        SelravexUtils.AdjustDepth(_flag.gameObject, 5);
    }

    protected override void SetUI()
    {
        base.SetUI();

        // The activeSelf checks keep the timer listener from being added twice, or removed when it
        // was never added.
        if(Player.NotAllowedOnFieldByInjury && !_lockLabel.gameObject.activeSelf)
        {
            _lockLabel.gameObject.SetActive(true);
            // Fills the label once right away so it shows text before the first tick.
            OnTimerTick(null);
            GlobalTimer.Instnce.addEventListener(GlobalTimer.EVENT_TICK, OnTimerTick);
        }
        else if (!Player.NotAllowedOnFieldByInjury && _lockLabel.gameObject.activeSelf)
        {
            DisableTimeLockLabel();
            UpdateUI();
        }
    }

    private void DisableTimeLockLabel()
    {
        _lockLabel.gameObject.SetActive(false);
        GlobalTimer.Instnce.removeEventListener(GlobalTimer.EVENT_TICK, OnTimerTick);
    }

    public void OnTimerTick(ExtentionBehaviour.CallEventArgs callEventArgs)
    {
        // Hides the label when the injury is not validated or its time has run out. The tick
        // listener stays registered until SetUI sees that the bar has lifted or the cell is
        // destroyed.
        if (!_player.InjuryValidated || _player.InjuryTimeLeft <= 0 )
        {
            if (_lockLabel.gameObject.activeSelf)
            {
                _lockLabel.gameObject.SetActive(false);
            }
        }
        else
        {
            if(!_lockLabel.gameObject.activeSelf)
            {
                _lockLabel.gameObject.SetActive(true);
            }
            _lockLabel.Format("clock_icon", Utils.FormatTime((int)_player.InjuryTimeLeft, null, "time"));
        }
    }

    public override eGameState Type
    {
        set
        {
            // Base runs first, so _type is already set and SetUI has already run before the
            // world-tour changes are applied.
            base.Type = value;

            switch (_type)
            {
                case eGameState.E_WORLD_TOUR:
                    _position.transform.localScale = new Vector3(0.78f, 0.78f, 1);

                    _perks.Type = PlayerPerks.eType.SMALL2;
                    break;
                case eGameState.E_TRANSFER:
                default:
                    break;
            }
        }
    }

    protected override void UpdateAlign()
    {
        Vector3 shirtBackPos = _shirtBack.transform.localPosition;
        // The center of the shirt background in x; perks, talent and flag are placed at fixed
        // offsets to its right.
        shirtBackPos.x += _shirtBack.width * 0.5f;

        Transform tr = _avatar.transform;
        tr.localPosition = new Vector3(_shirtBack.width * 0.5f, -23.5f);

        tr = _perks.transform;
        tr.localPosition = new Vector3(shirtBackPos.x + 110, PerkPosY + (1f - tr.localScale.x) * PerkPositionFactor, 0);
        UpdatePosition();

        _talent.Table.pivot = UIWidget.Pivot.Bottom;
        _talent.Table.Reposition();

        tr = _talent.transform;
        tr.localPosition = new Vector3(shirtBackPos.x + 110, TalentPosY + (1f - tr.localScale.x) * TalentPositionFactor, 0);

        tr = _flag.transform;
        tr.localPosition = new Vector3(shirtBackPos.x + 140, 110, 0);

        // How much of the name is shown depends on the label width. Below 250 only the last name
        // is shown, above 350 the full name, and in between the first initial, a dot and the last
        // name.
        if (_name.width < 250)
        {
            _name.text = _player.LastName;
        }
        else if (_name.width > 350)
        {
            _name.text = string.Format("{0} {1}", _player.FirstName, _player.LastName);
        }
        else
        {
            if (_player.FirstName.Length > 0)
            {
                _name.text = string.Format("{0}. {1}", _player.FirstName[0], _player.LastName);
            }
            else
            {
                // An empty first name falls back to the last name alone.
                Debug.LogWarning("Player First Name not found");
                _name.text = _player.LastName;
            }
        }
    }

    public override void UpdateUI()
    {
        base.UpdateUI();

        // A shirt taken out of the cell leaves a white fade. A shirt still in the cell gets a
        // red-tinted fade only while an injury bars the player; otherwise the fade is removed and
        // the rarity background is restored.
        if(ShirtInteraction.Shirt.CurrentShirtState != BuilderShirt.ShirtState.InCell)
        {
            Avatar.ShirtInCell(false);
            ShowFade();
        }
        else
        {
            Avatar.ShirtInCell(true);
            if(_player.NotAllowedOnFieldByInjury)
            {
                ShowFade(new Color32(245, 200, 200, 166));
            }
            else
            {
                _fadeForeground.gameObject.SetActive(false);
                _back.color = _bgColor;
            }
        }

        // Keeps the cell avatar's substitution marker in step with the shirt's avatar.
        Avatar.SubstType = ShirtInteraction.Shirt.Avatar.SubstType;
    }

    public void ScaleUI(float factor)
    {
        // Scales talent, perks and position by the same factor, then realigns so that the
        // scale-dependent offsets take effect.
        _talent.transform.localScale =
        _perks.transform.localScale =
        _position.transform.localScale = new Vector3(factor, factor, 1);
        UpdateAlign();
    }

    public void ScaleName(float factor)
    {
        _name.fontSize = Mathf.RoundToInt(NameFontSize * (1 + (factor - 1) * NameFontSizeFactor));
    }

    private void ShowFade()
    {
        _fadeForeground.gameObject.SetActive(true);
        _fadeForeground.color = new Color32(255, 255, 255, 166);
        Color clr = _bgColor;
        _back.color = clr;
    }

    private void ShowFade(Color32 clr)
    {
        _fadeForeground.gameObject.SetActive(true);
        _fadeForeground.color = clr;
        // Each byte channel is multiplied by the background's channel, which runs from 0 to 1. For
        // example, 245 times a red of 0.5 gives 122 after truncation. Alpha is fixed at 77.
        _back.color = new Color32((byte)(clr.r * _bgColor.r), (byte)(clr.g * _bgColor.g), (byte)(clr.b * _bgColor.b), 77);
    }

    protected void UpdatePosition()
    {
        Transform tr = _position.transform;
        // Width / 2 is integer division. For example, a Width of 301 and a position width of 60 at
        // scale 1 give 150 - 25 - 30 = 95.
        tr.localPosition = new Vector3(Width / 2 - 25 - _position.Width * _position.transform.localScale.x / 2, PositionPosY + (1f - tr.localScale.x) * PositionPositionFactor, 0);
    }

    public void ShowOwerlay()
    {
        _overlay.gameObject.SetActive(true);
        _overlay.alpha = 0;
        // The tween is reused: the hide callback left on it would deactivate the overlay at the end.
        TweenAlpha.Begin(_overlay.gameObject, 0.3f, 1).onFinished.Clear();

        EventManager.Instance.addEventListener(InGameEvent.TUTORIAL_HAND_HIDE, HideOverlay);
    }

    private void HideOverlay(ExtentionBehaviour.CallEventArgs arg)
    {
        // Unsubscribes first, so each ShowOwerlay call produces exactly one fade-out.
        EventManager.Instance.removeEventListener(InGameEvent.TUTORIAL_HAND_HIDE, HideOverlay);

        _overlay.alpha = 1;

        // Once the fade ends, alpha goes back to 1 and the overlay is deactivated.
        TweenAlpha.Begin(_overlay.gameObject, 0.3f, 0).AddOnFinished(() => 
        {
            _overlay.alpha = 1;
            _overlay.gameObject.SetActive(false);
        });
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // Also removes the timer listener that SetUI may have added, so ticks stop reaching this
        // cell once it is destroyed.
        GlobalTimer.Instnce.removeEventListener(GlobalTimer.EVENT_TICK, OnTimerTick);
    }
}
