/*
 * Draws one member row of the alliance profile table. The Data setter stores a new CommonUserInfo
 * built from the value and fills every label. Refresh redraws the same labels from the stored
 * object after its fields change, as when the profile overwrites the rating per filter. Index sets
 * the rank text and medal.
 */
using UnityEngine;

/// <summary>
/// Ячейка члена гильдии в панели информации о гильдии.
/// </summary>
public class AllianceProfileUserCell : MonoBehaviour
{
	[SerializeField]
	private Selravex.UI.SelravexUILabel _idx;
    [SerializeField]
    private Selravex.UI.SelravexUISprite _idxBg;
	[SerializeField]	
	private Flag _flag;
	[SerializeField]
	private Selravex.UI.SelravexUILabel _teamName;
	[SerializeField]
	private Selravex.UI.SelravexUILabel _role;
	[SerializeField]
	private Selravex.UI.SelravexUILabel _mgrLevel;
	[SerializeField]
	private Selravex.UI.SelravexUILabel _teamLevel;
	[SerializeField]
	private Selravex.UI.SelravexUILabel _rating;
	[SerializeField]
	private Selravex.UI.SelravexUISprite _vipLevelIco;

    /// <summary>
    /// Assigned only by Data's setter; Refresh reads it, so Data must be set first.
    /// </summary>
    private CommonUserInfo _data;

    public CommonUserInfo Data
    {
        get
        {
            return _data;
        }
        set
        {
            _data = new CommonUserInfo(value);
            _flag.CountryID = _data.CountryId;
            _teamName.text = _data.DisplayName;
            _mgrLevel.text = _data.ManagerLevel.ToString();
            _teamLevel.text = _data.Level.ToString();
            _role.Alias = _data.Role.Alias();
            _rating.text = _data.Rating.ToString();

            // The VIP icon's sprite is named by the level number; a level of 0 or below hides it.
            if(_data.VipLevel > 0)
            {
				_vipLevelIco.gameObject.SetActive(true);
				_vipLevelIco.spriteName = _data.VipLevel.ToString();
            }
			else
				_vipLevelIco.gameObject.SetActive(false);
        }
    }

    public void Refresh()
    {
        _flag.CountryID = _data.CountryId;
        _teamName.text = _data.DisplayName;
        _mgrLevel.text = _data.ManagerLevel.ToString();
        _teamLevel.text = _data.Level.ToString();
        _role.Alias = _data.Role.Alias();
        _rating.text = _data.Rating.ToString();

        if(_data.VipLevel > 0)
        {
			_vipLevelIco.gameObject.SetActive(true);
			_vipLevelIco.spriteName = _data.VipLevel.ToString();
        }
		else
			_vipLevelIco.gameObject.SetActive(false);
    }

    /// <summary>
    /// Write-only: ranks 1, 2 and 3 get gold, silver and bronze backgrounds; any other value hides
    /// the background but still shows the number.
    /// </summary>
    public int Index
    {
        set
        {
            _idx.text = value.ToString();
            _idxBg.gameObject.SetActive(true);

            switch (value)
            {
                case 1:
                    _idxBg.spriteName = "gold_bkg";
                    break;
                case 2:
                    _idxBg.spriteName = "silver_bkg";
                    break;
                case 3:
                    _idxBg.spriteName = "bronze_bkg";
                    break;
                default:
                    _idxBg.gameObject.SetActive(false);
                    break;
            }
        }
    }
}
