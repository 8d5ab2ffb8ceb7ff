/*
 * Colors a large shirt display made of a base sprite and up to two decor layers. The colors come
 * either from a kit set through KitInfo or from a Player. Kit types at or above the first VIP
 * shirt ID show the second decor layer, and the first decor borrows that layer's atlas. Other kits
 * hide the second layer and use the shirt atlas. A goalkeeper ignores the kit and gets fixed
 * colors.
 */
using UnityEngine;
using Mobile11x11;

public class BigShirt : MonoBehaviour {

    [SerializeField]
    private Selravex.UI.SelravexUISprite _shirt;

    [SerializeField]
    private Selravex.UI.SelravexUISprite _decor;

    [SerializeField]
    private Selravex.UI.SelravexUISprite _decor2;

    private KitInfo _kitInfo;

    private Player _player;


    /// <summary>
    /// Sprite names follow shirt_part_{type}_2 for this layer. Because the first decor shares this
    /// layer's atlas, the decor atlas has to be chosen here before any decor sprite name is set.
    /// </summary>
    void SetSecondDecor(Color decorColor)
    {
        if (_kitInfo.Type >= GlobalVars.FirstVipShirtID)
        {
            _decor2.gameObject.SetActive(true);
            _decor2.spriteName = string.Format("shirt_part_{0}_2", _kitInfo.Type);
            _decor2.color = decorColor;
            _decor.atlas = _decor2.atlas;
        }
        else
        {
            _decor2.gameObject.SetActive(false);
            _decor.atlas = _shirt.atlas;
        }
    }

    public KitInfo KitInfo { 
        get
        {
            return _kitInfo;
        } 
        set
        {
            _kitInfo = value;

            // This runs before the decor sprite name is assigned, so the name is looked up in the
            // correct atlas. These colors replace the widgets' alpha with the kit colors' alpha.
            SetSecondDecor(_kitInfo.ThirdColor);

            _decor.spriteName = string.Format("shirt_part_{0}", _kitInfo.Type);
            _shirt.color = _kitInfo.PrimaryColor;
            _decor.color = _kitInfo.SecondaryColor;
        }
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
            // The kit is stored directly rather than through the KitInfo setter, so all coloring
            // is done below.
            _kitInfo = Player.KitInfo;

            if (_player.Position != Library11x11.Positions.GK)
            {
                // Unlike the KitInfo setter, each color takes only RGB from the kit and keeps the
                // widget's current alpha.
                SetSecondDecor(new Color(Player.KitInfo.ThirdColor.r, Player.KitInfo.ThirdColor.g, Player.KitInfo.ThirdColor.b, _decor2.alpha));

                _shirt.color = new Color(Player.KitInfo.PrimaryColor.r, Player.KitInfo.PrimaryColor.g, Player.KitInfo.PrimaryColor.b, _shirt.alpha);
                _decor.spriteName = "shirt_part_" + Player.KitInfo.Type;
                _decor.color = new Color(Player.KitInfo.SecondaryColor.r, Player.KitInfo.SecondaryColor.g, Player.KitInfo.SecondaryColor.b, _decor.alpha);
            }
            else
            {
                _decor2.gameObject.SetActive(false);
                _decor.atlas = _shirt.atlas;
                // Goalkeepers get an orange shirt and grey decor whatever the kit is. The second
                // layer is hidden and the shirt atlas is restored, as for a non-VIP kit.
                _shirt.color = new Color(1f, 0.57f, 0f, _shirt.alpha);
                _decor.spriteName = "shirt_part_gk";
                _decor.color = new Color(0.5f, 0.5f, 0.5f, _decor.alpha); ;
            }
        }
    }
}
