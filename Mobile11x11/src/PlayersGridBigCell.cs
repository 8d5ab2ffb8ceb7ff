/*
 * Builds the large variant of a player grid cell. Init adds avatar, perks, position, talent and
 * flag widgets as children and raises their depth. UpdateAlign places them relative to the shirt
 * back and picks a name format that fits the label width. In the transfer state SetUI shows a
 * discount label when the promo manager reports a discount. The position widget's onDataUpdate
 * re-runs UpdatePosition, so a new combination moves the badge and narrows the name.
 */
using Mobile11x11;
using Selravex;
using Selravex.UI;
using UnityEngine;

public class PlayersGridBigCell : PlayersGridCell
{
    protected TransferDiscountLabel _discount;

    [SerializeField]
    protected GameObject _discountWidget;

    protected override void Init()
    {
        base.Init();

        ShirtInteraction.Cell = this;

        // The avatar is a child of the shirt back, so its position is measured from there rather
        // than from the cell.
        _avatar = SelravexUtils.AddChild<PlayerAvatar>(_shirtBack.gameObject, GlobalVars.PlayerAvatarBigPath);
        _avatar.transform.localPosition = new Vector2(0, -19.5f);
        SelravexUtils.AdjustDepth(Avatar.gameObject, NGUITools.CalculateNextDepth(_shirtBack.gameObject), true);
        _avatar.Type = PlayerAvatar.eType.BIG;
        _avatar.InjuryIcon.height = 84;
        _avatar.InjuryIcon.transform.localPosition = new Vector3(-60, 112);
        _avatar.CardIcon.height = 90;
        _avatar.CardIcon.transform.localPosition = new Vector3(72, 108);

        _perks = SelravexUtils.AddChild<PlayerPerks>(gameObject, GlobalVars.PlayerPerksPath);
        _perks.Type = PlayerPerks.eType.BIG;

        _position = SelravexUtils.AddChild<PlayerPosition>(gameObject, GlobalVars.PlayerPositionBigPath);
        _position.onDataUpdate += UpdatePosition;
        SelravexUtils.AdjustDepth(_position.gameObject, NGUITools.CalculateNextDepth(gameObject), true);

        _talent = SelravexUtils.AddChild<PlayerTalent>(gameObject, GlobalVars.PlayerTalentBigPath);
        SelravexUtils.AdjustDepth(_talent.gameObject, NGUITools.CalculateNextDepth(gameObject), true);

        _flag = SelravexUtils.AddChild<PlayerFlag>(gameObject, GlobalVars.PlayerFlagBigPath);
        SelravexUtils.AdjustDepth(_flag.gameObject, NGUITools.CalculateNextDepth(gameObject), true);

        // Subscribed here and removed in OnDestroy, so the healing-end handler runs only while the
        // cell exists.
        EventManager.Instance.addEventListener(InGameEvent.PLAYER_HEALING_END, OnPlayerUpdate);
    }

    protected override void UpdateAlign()
    {
        Vector3 pos = _shirtBack.transform.localPosition;
        // pos.x is the shirt back's x plus half its width, and perks, talent and flag are all
        // placed from it.
        pos.x = pos.x + _shirtBack.width*0.5f;

        Transform tr = _avatar.transform;
        tr.localPosition = new Vector3(_shirtBack.width*0.5f, tr.localPosition.y);

        tr = _perks.transform;
        tr.localPosition = new Vector3(pos.x + _shirtBack.width * 0.5f + 25, -95);

        UpdatePosition();

        tr = _talent.transform;
        _talent.Table.pivot = UIWidget.Pivot.Left;
        _talent.Table.Reposition();
        tr.localPosition = new Vector3(pos.x + _shirtBack.width * 0.5f + 30, 50);

        tr = _flag.transform;
        tr.localPosition = new Vector3(pos.x + (_shirtBack.width + _flag.FlagSprite.width) * 0.5f + 30, 124);
        
        // The name format depends on label width. Under 400 it shows the last name and over 500
        // the first and last name. Between those it shows the first initial, a dot and the last
        // name, falling back to the last name when the first name is empty.
        if (_name.width < 400)
        {
            _name.text = _player.LastName;
        }
        else if (_name.width > 500)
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
                Debug.LogWarning("Player First Name not found");
                _name.text = _player.LastName;
            }
        }

        if (_discount != null)
        {
            tr = _discount.transform;
            tr.localPosition = new Vector3(-131, 0);
            _discount.GetComponent<UIWidget>().height = 80;
        }
    }

    protected void UpdatePosition()
    {
        Transform tr = _position.transform;
        // Integer halves place the badge from the cell's width: a 500-wide cell and a 180-wide
        // badge give x = 250 - 30 - 90 = 130.
        tr.localPosition = new Vector3((Width / 2) - 30 - (_position.Width / 2), 104);
        // With a combination the two badges take more room, so the name's right anchor moves to
        // -240.
        if (_player.Combination != 0)
        {
            _name.rightAnchor.absolute = -240;
            _name.UpdateAnchors();
        }
    }

    protected void ShowDiscount(int discountSize)
    {
        // The discount label is created once under _discountWidget and reused. Later calls only
        // reactivate it and update its text, for example -15%.
        if (_discount == null)
        {
            _discount = SelravexUtils.AddChild<TransferDiscountLabel>(_discountWidget, GlobalVars.TransferDiscountLabelPath);
            SelravexUtils.AdjustDepth(_discount.gameObject, NGUITools.CalculateNextDepth(gameObject), true);
        }

        if (_discount != null)
        {
            _discount.gameObject.SetActive(true);
            _discount.LabelStr = string.Format("-{0}%", discountSize);
        }
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        EventManager.Instance.removeEventListener(InGameEvent.PLAYER_HEALING_END, OnPlayerUpdate);
    }

    protected override void SetUI()
    {
        base.SetUI();

        if (_type == eGameState.E_TRANSFER)
        {
            // Only the transfer state asks for a discount; a discount of zero or less leaves any
            // existing label as it is.
            int discount = Globals.Instance.State.PromoManager.GetPlayerDiscount(Player);
            if (discount > 0)
                ShowDiscount(discount);
        }


    }

    protected void HideDiscount()
    {
        if (_discount != null)
        {
            _discount.gameObject.SetActive(false);
        }
    }
}
