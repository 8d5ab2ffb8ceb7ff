/*
 * Fills the VIP shortage panel: the current sprite is named after the player's VIP level, and the
 * required sprite gets a fixed name.
 */
using UnityEngine;
using Selravex.UI;

public class NotEnoughVipContent : MonoBehaviour
{   
    [SerializeField]
    private SelravexUILabel _messageLabel;
    
    [SerializeField]
    private SelravexUISprite _currentVipSprite;

    [SerializeField]
    private SelravexUISprite _vipRequiredSprite;

    public void Init()
    {
        _currentVipSprite.spriteName = Mobile11x11.Globals.Instance.State.VipRank.Level.ToString();
        _vipRequiredSprite.spriteName = (0).ToString();
    }
}
