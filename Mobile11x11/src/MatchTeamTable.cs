/*
 * Lists one team's players in a match as table rows with position, shirt, surname, perks and level
 * cells, hides rows with a position filter, and opens a player profile when a row is clicked.
 */
using System;
using UnityEngine;

using Mobile11x11;

using Library11x11;

public class MatchTeamTable : BaseTable {
    public enum Type {
        Player,
        Opponent
    }
    [NonSerialized]
    public Type TableType;
    [NonSerialized]
    public bool ReadyToPVP;

    protected override void Init() {
        Init(GlobalVars.MatchPlayerRowPath, string.Empty, string.Empty);
        
        script.ScrollView.Bottom = 200f;
        script.ScrollView.Top = 200f;
        script.ScrollView.panel.softBorderPadding = true;
        
        script.Table.padding = new Vector2(0f, 6f);
        // With sorting off, rows stay in the order they were added.
        sortingEnabled = false;
    }
    
    protected override void CreateCells(BaseRow row, bool header) {
        // The fixed widths and spacers add up to 980 units per row.
        row.AddSpace(18);
        BaseCell pos = row.AddCell(GlobalVars.PlayerPositionCellPath, 120);
        
        // The extra flag is true only for the player's own table.
        BaseCell shirt =  row.AddCell(GlobalVars.ShirtCellPath, 110, TableType == Type.Player);
        
        PlayerNameCell player = row.AddCell<PlayerNameCell>(GlobalVars.PlayerNameCellPath, 318);
        player._format = eNameFormat.LAST_NAME;
        player.Name.overflowMethod = UILabel.Overflow.ClampContent;
        player.Name.fontSize = 36;
        player.Name.trueTypeFont = GlobalVars.TahomaFont;
        player.Resizable = true;
        
        BaseCell perks = row.AddCell(GlobalVars.PlayerPerksCellPath, 282);
        perks.Align = CellDataAlign.Center;
        
        row.AddSpace(12);
        
        BaseCell level = row.AddCell(GlobalVars.PlayerLevelCellPath, 95);
        
        row.AddSpace(25);
    }
    
    public override void ApplyFilter(FilterType type) {
        foreach (BaseRow r in rows) {
            r.gameObject.SetActive(Utils.CheckPlayerPosition((Player)r.Data, type));
        }
        // Reposition closes the gaps left by rows hidden by the filter.
        script.Table.Reposition();
    }

    protected override void OnRowClick(GameObject row) {
        PlayerProfileContent.ProfileType profileType = PlayerProfileContent.ProfileType.Opponent;
        
        // The builder profile opens only for the own team, outside match view and before PVP is
        // ready; every other case opens the opponent profile.
        if (TableType == Type.Player && GameManager.Instance.CurrentState.state != eGameState.E_MATCH_VIEW && !ReadyToPVP) {
            profileType = PlayerProfileContent.ProfileType.Builder;
        }
        
        PlayerProfileDialog.Show (profileType, (Player)row.GetComponent<BaseRow>().Data);
    }
}
