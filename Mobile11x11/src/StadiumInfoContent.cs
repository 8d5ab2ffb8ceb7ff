/*
 * Shows stadium stats: building picture and level, fan count, money bonus, and experience and PvP
 * bonuses as percentages. It also swaps the plain fans icon for a team-coloured one.
 */
using Mobile11x11;
using UnityEngine;
using Selravex.UI;

public class StadiumInfoContent : MonoBehaviour
{
    #region Fields
    
    [SerializeField]
    private Selravex.UI.SelravexUILabel level;
    [SerializeField]
    private Selravex.UI.SelravexUILabel fans;
    [SerializeField]
    private Selravex.UI.SelravexUILabel money;
    [SerializeField]
    private Selravex.UI.SelravexUILabel exp;
    [SerializeField]
    private Selravex.UI.SelravexUILabel pvpPoints;
    
    #endregion

    #region Functions
    
    #region Monobehaviour

    private void Start()
    {
        Building building = Globals.Instance.FindBuildingWithType(eBuildingType.STADIUM);
        
        Utils.AddBuildingImageBox(gameObject).SetBuildingImage(building);
        level.text = building.Level.ToString();
        
        fans.Format(Globals.Instance.State.Resources.GetResourceCount(eCurrency.E_FANS),
            "fans_icon");

        // Hides the label's fans sprite and puts a kit-coloured FansIcon in its place. Scale is
        // the sprite's drawn size divided by the icon background size. The icon sits half a sprite
        // width right of the sprite's position, at the sprite's depth.
        SelravexUISprite spr = fans.ImagesInfo[0].Sprite;
        spr.gameObject.SetActive(false);

        FansIcon icon = Selravex.SelravexUtils.AddChild<FansIcon>(fans.gameObject, GlobalVars.FansIconPath);
        icon.Kit = Globals.Instance.State.Team.Kit;
        icon.transform.localScale = new Vector3(
            spr.width * spr.transform.localScale.x / icon.Bg.width,
            spr.height * spr.transform.localScale.y / icon.Bg.height,
            1);
        icon.transform.localPosition = new Vector3(
            spr.transform.localPosition.x + spr.width / 2,
            spr.transform.localPosition.y);
        
        Selravex.SelravexUtils.AdjustDepth(icon.gameObject, spr.depth, true);

        money.Format(Globals.Instance.State.StadiumUpgrades.MoneyBonus, "money_icon_big");
        // Converts a multiplier to a percentage, so 1.25 shows as 25.
        exp.Format(Mathf.RoundToInt((Globals.Instance.State.StadiumUpgrades.ExpBonusFactor - 1) * 100), "xp_icon_big");
        pvpPoints.Format(Mathf.RoundToInt((Globals.Instance.State.StadiumUpgrades.PvPBonusFactor - 1) * 100), "Cup");
    }
    
    #endregion
    
    #endregion
}
