/*
 * Shows what a training produced. Each Player assignment destroys the old large avatar and creates
 * a new one with its level and number hidden, then applies rarity styling to the background,
 * stripes and border. For any type other than perk training, it adds a talent widget with a result
 * text and a description. A plain rarity leaves the prefab's look unchanged.
 */
using selrizo;
using Mobile11x11;
using Selravex;
using Selravex.UI;
using UnityEngine;

public class MasterClassResultsContent : MonoBehaviour
{
    private const int ITEM_POS_X = 620;

    private const int ITEM_POS_Y = -58;

    private const int PERK_SIZE = 144;

    private const int STAR_WIDTH = 54;

    [SerializeField]
    private UIPanel _avatarPanel;

    [SerializeField]
    private SelravexUISprite _avatarBg;

    [SerializeField]
    private SelravexUISprite _coloredBorder;

    [SerializeField]
    private SelravexUISprite _lines;

    [SerializeField]
    private SelravexUILabel _resultLabel;

    [SerializeField]
    private SelravexUILabel _descriptionLabel;

    private PlayerAvatar _avatar;

    private Player _player;

    public Player Player
    {
        get
        {
            return _player;
        }
        set
        {
            _player = value;
            if (_avatar != null)
            {
                Object.Destroy(_avatar.gameObject);
            }
            _avatar = SelravexUtils.AddChild<PlayerAvatar>(_avatarPanel.gameObject, GlobalVars.PlayerAvatarBigPath);
            _avatar.Player = _player;
            _avatar.transform.localScale = new Vector3(1.9f, 1.9f);
            _avatar.transform.localPosition = new Vector3(0f, -40f);
            _avatar.Level.gameObject.SetActive(false);
            _avatar.Num.gameObject.SetActive(false);
            SetupRarity();
            // Both position and talent training take this branch. For perk training, the labels
            // keep whatever the prefab set.
            if (_player.MasterClassType != MasterClassType.PERK_TRAINING)
            {
                _resultLabel.Alias = "new_talent_text";
                _resultLabel.Format(_player.GetFullName());
                PlayerTalent playerTalent = SelravexUtils.AddChild<PlayerTalent>(base.gameObject, GlobalVars.PlayerTalentBigPath);
                playerTalent.transform.localPosition = new Vector3(620f, -54f);
                playerTalent.Player = _player;
                playerTalent.Table.padding = new Vector2(6f, 0f);
                playerTalent.StarWidth = 54;
                _descriptionLabel.Alias = "talent_description";
            }
        }
    }

    private void SetupRarity()
    {
        PlayerRarity playerRarityById = Singleton<Globals>.Instance.Parms.RarityParams.GetPlayerRarityById(_player.RarityId);
        // There is no else branch, so a plain player keeps the prefab background. The stripe color
        // changes only for BLACK.
        if (playerRarityById.Rarity != 0)
        {
            _lines.gameObject.SetActive(true);
            _coloredBorder.gameObject.SetActive(true);
            switch (playerRarityById.Rarity)
            {
            case eRarity.BLACK:
                _avatarBg.spriteName = "cell_back_black";
                _lines.color = RarityParams.BLACK_STRIPES_COLOR;
                break;
            case eRarity.PURPLE:
                _avatarBg.spriteName = "cell_back_purple";
                break;
            }
            _coloredBorder.color = playerRarityById.BorderColor;
            _avatarBg.color = playerRarityById.BgColor;
        }
    }
}
