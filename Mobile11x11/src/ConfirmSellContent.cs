/*
 * Shows a player's info block and a line with the sell price; Awake adds the info child, so Init
 * must come after Awake.
 */
using Selravex;
using Selravex.UI;
using UnityEngine;

public class ConfirmSellContent : MonoBehaviour
{

    [SerializeField]
    private SelravexUILabel _confirmText;

    private PlayerInfoContent _playerInfoContent;

    public ConfirmSellContent()
    {
    }

    private void Awake()
    {
        _playerInfoContent = SelravexUtils.AddChild<PlayerInfoContent>(this.gameObject, GlobalVars.PlayerInfoContentPath);
    }

    public void Init(Mobile11x11.Player player)
    {
        _playerInfoContent.Init(player);
        // The price is put into the localized "money_icon_big" text.
        _confirmText.Format("money_icon_big", player.SellPrice);
    }
}
