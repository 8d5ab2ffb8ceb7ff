/*
 * Shows a player's field position as one coloured badge, or as a base badge plus a combination
 * badge when the player's Combination is non-zero. Badge colours come from _colorForPosition,
 * chosen by position group. From Start on, a PLAYER_GET_COMBINATION event carrying the same Player
 * instance redraws the badges and raises onDataUpdate so the owner can re-lay itself out. Pressing
 * a badge plays the click sound and opens a header hint keyed by that badge's label alias. The
 * latest hint is cleared when this object is destroyed.
 */
using System.Collections.Generic;
using Library11x11;
using Mobile11x11;
using Selravex.UI;
using UnityEngine;

public class PlayerPosition : MonoBehaviour
{
    public delegate void OnDataUpdate();
    public event OnDataUpdate onDataUpdate;

    public SelravexUISprite SinglePosSpr;
    public SelravexUISprite BasePosSpr;
    public SelravexUISprite CombPosSpr;
    public SelravexUILabel SinglePosLbl;
    public SelravexUILabel BasePosLbl;
    public SelravexUILabel CombPosLbl;
    /// <summary>
    /// SetColor indexes this list 0 to 5 by position group, so it needs six entries; a position
    /// outside every group stays white.
    /// </summary>
    [SerializeField] private List<Color> _colorForPosition;
    /// <summary>
    /// Holds the hint from the latest press so OnDestroy can clear it.
    /// </summary>
    private HeaderHint hint;

    private Player _player;

    void Start()
    {
        EventManager.Instance.addEventListener(InGameEvent.PLAYER_GET_COMBINATION, UpdateData);
    }

    void OnDestroy()
    {
        EventManager.Instance.removeEventListener(InGameEvent.PLAYER_GET_COMBINATION, UpdateData);

        if (hint != null)
            hint.Clear();
    }

    public Player Player
    {
        get
        {
            return _player;
        }

        set
        {
            _player = value;
            // Assigning a player redraws the badges at once, so the value must not be null.
            SetPositions(_player.Position, _player.Combination);
        }
    }

    public int Width
    {
        get
        {
            if (SinglePosSpr.gameObject.activeSelf)
                return SinglePosSpr.width;

            // The two badges overlap by the base sprite's right border (z) and the combination
            // sprite's left border (x); widths 100 and 100 with borders 10 and 10 give 180.
            return BasePosSpr.width + CombPosSpr.width - (int)BasePosSpr.border.z - (int)CombPosSpr.border.x;
        }
    }

    private void UpdateData(ExtentionBehaviour.CallEventArgs arg)
    {
        // Matches by reference, so only an event carrying this exact Player instance triggers a
        // redraw.
        if (ReferenceEquals(_player, arg.Content))
        {
            SetPositions(_player.Position, _player.Combination);
            if (onDataUpdate != null) onDataUpdate();
        }
    }

    public void SetPositions(Positions pos, Positions comb = 0)
    {
        if (comb != 0)
        {
            BasePosSpr.gameObject.SetActive(true);
            CombPosSpr.gameObject.SetActive(true);

            // The enum name becomes the label alias, which the press handlers reuse to build hint
            // keys such as tip_GK.
            BasePosLbl.Alias = pos.ToString();
            SetColor(BasePosSpr, pos);

            CombPosLbl.Alias = comb.ToString();
            SetColor(CombPosSpr, comb);

            SinglePosSpr.gameObject.SetActive(false);
        }
        else
        {
            SinglePosSpr.gameObject.SetActive(true);

            SinglePosLbl.Alias = pos.ToString();
            SetColor(SinglePosSpr, pos);

            BasePosSpr.gameObject.SetActive(false);
            CombPosSpr.gameObject.SetActive(false);
        }
    }

    private void SetColor(UISprite sp, Positions pos)
    {
        Color color = Color.white;

        // DMC is grouped with the attacking midfield positions at index 4, not with DML and DMR at
        // index 2.
        if (pos == Positions.GK)
            color = _colorForPosition[0];
        else if (pos == Positions.DC || pos == Positions.DL || pos == Positions.DR)
            color = _colorForPosition[1];
        else if (pos == Positions.DML || pos == Positions.DMR)
            color = _colorForPosition[2];
        else if (pos == Positions.ML || pos == Positions.MR || pos == Positions.MC)
            color = _colorForPosition[3];
        else if (pos == Positions.AML || pos == Positions.AMR || pos == Positions.AMC || pos == Positions.DMC)
            color = _colorForPosition[4];
        else if (pos == Positions.STL || pos == Positions.STR || pos == Positions.STC)
            color = _colorForPosition[5];

        sp.color = color;
    }

#region Interactions

    public void OnSinglePress()
    {
        PlaySound();

        hint = Utils.AddHeaderHint(
            "tip_" + SinglePosLbl.Alias,
            gameObject,
            new Vector3(0, SinglePosSpr.height * 0.5f),
            true);
    }

    public void OnBasePress()
    {
        PlaySound();

        // The base hint sits half the badge's height up and is shifted left by half the badge's
        // width.
        hint = Utils.AddHeaderHint(
            "tip_" + BasePosLbl.Alias,
            gameObject,
            new Vector3(BasePosSpr.width*-0.5f, BasePosSpr.height * 0.5f),
            true);
    }

    public void OnCombPress()
    {
        PlaySound();

        // The combination hint is shifted right by half the badge's width, mirroring the base
        // hint.
        hint = Utils.AddHeaderHint(
            "tip_" + CombPosLbl.Alias,
            gameObject,
            new Vector3(CombPosSpr.width*0.5f, CombPosSpr.height * 0.5f),
            true);
    }

    public void OnSingleHoverOver()
    {
    }

    public void OnBaseHoverOver()
    {
    }

    public void OnCombHoverOver()
    {
    }

#endregion

    private void PlaySound()
    {
        SoundManager.Instance.PlayFX(GlobalVars.SoundButtonClick, false, 1f);
    }

    public void OnHoverOut()
    {
    }
}
