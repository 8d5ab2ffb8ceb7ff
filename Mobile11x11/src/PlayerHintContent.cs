/*
 * Fills a player hint with the shirt number, name, flag, country, position, stamina, skill and
 * five skill bars. Labels and cells are aligned against two table columns of progressBarWidth
 * each. Each SetData call adds new child cells and bars; UpdateTable re-lays out the table
 * afterwards.
 */
using UnityEngine;
using Selravex;
using Selravex.UI;
using Mobile11x11;
using Library11x11;

public class PlayerHintContent : MonoBehaviour
{
	/// <summary>
	/// Lists the bars for outfield players in the order they are added to the table; gk_types below
	/// is used for goalkeepers.
	/// </summary>
	private static readonly PlayerProgressBar.ValueType[] types =
	{
		PlayerProgressBar.ValueType.Tackling,
		PlayerProgressBar.ValueType.Passing,
		PlayerProgressBar.ValueType.Athleticism,
		PlayerProgressBar.ValueType.Shooting,
		PlayerProgressBar.ValueType.Technical
	};
	
	private static readonly PlayerProgressBar.ValueType[] gk_types =
	{
		PlayerProgressBar.ValueType.Reaction,
    PlayerProgressBar.ValueType.OneOnOne,
		PlayerProgressBar.ValueType.Athleticism,
    PlayerProgressBar.ValueType.Positioning,
		PlayerProgressBar.ValueType.GkTechnical
	};

  private static readonly int progressBarWidth = 455;
  private static readonly int positionCellWidth = 190;
  private static readonly int staminaCellWidth = 150;
  private static readonly int skillCellWidth = 98;
  private static readonly int skillPad = 20;

	[SerializeField] private GameObject _playerNumberCont;
	[SerializeField] private GameObject _playerNameCont;
	[SerializeField] private GameObject _flagCont;

	[SerializeField] private SelravexUILabel _countryNameText;
	[SerializeField] private SelravexUILabel _positionText;
	[SerializeField] private GameObject _positionCont;
	[SerializeField] private SelravexUILabel _staminaText;
	[SerializeField] private GameObject _staminaCont;
	[SerializeField] private UITable _table;
  [SerializeField] private SelravexUILabel _skillText;
  [SerializeField] private GameObject _skillCont;
  
  
	public void SetData(Player player)
	{
		
		var cell = SelravexUtils.AddChild<BaseCell>(_playerNumberCont, GlobalVars.ShirtCellPath);
		cell.Data = player;
		
		// The name cell gets its data only after its width is known, further down.
		var nameCell = SelravexUtils.AddChild<BaseCell>(_playerNameCont, GlobalVars.PlayerNameCellPath);

		cell = SelravexUtils.AddChild<BaseCell>(_flagCont, GlobalVars.FlagCellPath);
		cell.Data = player;
		var country = Globals.Instance.Parms.Countries.GetCountryById(player.CountryID);
		_countryNameText.text = country.GetLocalizedName();
		
		var positionCell = SelravexUtils.AddChild<BaseCell>(_positionCont, GlobalVars.PlayerPositionCellPath);
    positionCell.Align = CellDataAlign.Center;
    positionCell.Width = positionCellWidth;
    positionCell.Data = player;
    
    var staminaCell = SelravexUtils.AddChild<BaseCell>(_staminaCont, GlobalVars.PlayerStaminaCellPath);
    staminaCell.Align = CellDataAlign.Right;
    staminaCell.Width = staminaCellWidth;
    staminaCell.Data = player;
    staminaCell.UpdateAlign();
    
    float pos;
    // centerPos marks where the position and stamina cells end. For example, padding.x 10 gives 30
    // + 910 + 7 = 947, placing the position cell at 757 and the stamina cell at 797.
    float centerPos = _table.padding.x * 3 + progressBarWidth * 2 + 7;
    
		var p = _positionCont.transform.localPosition;
		p.x = centerPos - positionCellWidth;
		
		_positionCont.transform.localPosition = p;
		
		pos = p.x - _positionText.width;
		
		p = _staminaCont.transform.localPosition;
		p.x = centerPos - staminaCellWidth;
		
		_staminaCont.transform.localPosition = p;
		
		// Both captions share the leftmost x so they line up. For example, caption widths of 120
		// and 100 give 637 and 697, so both go to 637.
		pos = Mathf.Min(pos, p.x - _staminaText.width);
		
		p = _positionText.transform.localPosition;
		p.x = pos;
		
		_positionText.transform.localPosition = p;
		
		p = _staminaText.transform.localPosition;
		p.x = pos;
		
		_staminaText.transform.localPosition = p;

    // The name cell fills the space from its container up to the captions, minus a 10-unit gap.
    nameCell.Width = Mathf.RoundToInt(_positionText.transform.localPosition.x - _playerNameCont.transform.localPosition.x - 10);
    nameCell.Data = player;

    BaseCell skillCell = SelravexUtils.AddChild<BaseCell>(_skillCont, GlobalVars.PlayerSkillCellPath);
    skillCell.Data = player;

    Vector3 skillTextPos = _skillText.transform.localPosition;
    // Centres the skill caption, the gap and the skill cell within the two columns. For example,
    // padding 10 and a caption width of 200 give 10 + (20 + 910 - 318) / 2 = 316, with the skill
    // cell at 316 + 200 + 20 = 536.
    skillTextPos.x = _table.padding.x + (_table.padding.x * 2 + progressBarWidth * 2 - (_skillText.width + skillPad + skillCellWidth)) / 2;
    Vector3 skillContPos = _skillCont.transform.localPosition;
    skillContPos.x = skillTextPos.x + _skillText.width + skillPad;
    
    // A primary position of GK selects the goalkeeper bar set; every other position gets the
    // outfield set.
    var vals = Position.GetPrimaryPosition(player.Position) == Positions.GK ? gk_types : types; 
		foreach (var t in vals)
		{
			var pbar = Utils.AddPlayerProgressBar(_table.gameObject, player, t);
      pbar.Width = progressBarWidth;

		}

    _skillText.transform.localPosition = skillTextPos;
    _skillCont.transform.localPosition = skillContPos;
	}

	public void UpdateTable()
	{
		_table.Reposition();
	}
	
}
