/*
 * Draws a two-layer progress bar for one bonus of a stadium upgrade at a given level. Each branch
 * sets range and value on the default foreground, points foregroundWidget at _barNext and repeats
 * the values with the level's gain added, then shows the label "current+gain". Fans are measured
 * between the stadium's current and next fan requirements. XP, money and PvP are measured from 0
 * to the upgrade's total bonus over all levels.
 */
using Mobile11x11;
using Selravex.UI;
using UnityEngine;
using Selravex;

public class ResourceBar : MonoBehaviour
{
    [SerializeField]
    private ProgressBar _progressBar;

    [SerializeField]
    private SelravexUISprite _xpIcon;
    [SerializeField]
    private SelravexUISprite _moneyIcon;
    [SerializeField]
    private SelravexUISprite _pvpIcon;
    [SerializeField]
    private SelravexUISprite _bar;
    [SerializeField]
    private SelravexUISprite _barNext;

    [SerializeField]
    private SelravexUILabel _label;
    [SerializeField]
    private SelravexUILabel _valueLabel;

    public void Init(eCurrency resource, StadiumUpgradeParm param, int level)
    {
        // level is the level being bought; level - 1 is the owned level used for the current
        // values.
        StadiumUpgradeLevelParm levelParm = param.GetLevelParm(level);
        switch (resource)
        {
            case eCurrency.E_FANS:
                {
                    // Adds a fans icon tinted with the team's kit, offset 6 px and drawn above the
                    // bar.
                    FansIcon iconComponent = gameObject.AddChild<FansIcon>(GlobalVars.FansIconPath);
                    iconComponent.transform.localPosition = new Vector3(6,0,0);
                    iconComponent.Kit = Globals.Instance.State.Team.Kit;
                    iconComponent.gameObject.AdjustDepth(5);
                    // Uses the first stadium building found and its first dependency for the fan
                    // requirements.
                    Building stadium = Globals.Instance.FindBuildingsWithType(eBuildingType.STADIUM)[0];
                    // Each branch sets a fixed foreground width (706, 648 or 688) before assigning
                    // values, for both layers.
                    _progressBar.foregroundWidget.width = 706;

                    _progressBar.StartValue = (int)stadium.Current.Dependencies[0].Fans;
                    _progressBar.EndValue = (int)stadium.NextUpgrade.Dependencies[0].Fans;
                    _progressBar.CurrentValue = Globals.Instance.State.Resources.GetResourceCount(eCurrency.E_FANS);

                    // From here the same start, end and current sequence targets _barNext, with
                    // the current value raised by the level's gain.
                    _progressBar.foregroundWidget = _barNext;
                    _progressBar.foregroundWidget.width = 706;

                    _progressBar.StartValue = (int)stadium.Current.Dependencies[0].Fans;
                    _progressBar.EndValue = (int)stadium.NextUpgrade.Dependencies[0].Fans;
                    // For example, with 1200 fans and a level gain of 300, the second layer sits
                    // at 1500 and the label reads "1200+300".
                    _progressBar.CurrentValue = Globals.Instance.State.Resources.GetResourceCount(eCurrency.E_FANS) + levelParm.Fans;

                    _label.Alias = "fans_bonus";
                    _valueLabel.text = Globals.Instance.State.Resources.GetResourceCount(eCurrency.E_FANS).ToString() + "+" + levelParm.Fans.ToString();
                }
                break;
            case eCurrency.E_XP:
                {
                    _xpIcon.gameObject.SetActive(true);
                    _progressBar.foregroundWidget.width = 648;

                    _progressBar.StartValue = 0;
                    _progressBar.EndValue = param.GetTottalBonus(resource);
                    // For example, with a total XP bonus of 50 and 10 accumulated up to the owned
                    // level, a gain of 5 puts the layers at 10 and 15 of 50 and shows "10+5%".
                    _progressBar.CurrentValue = param.GetBonusOnLvl(resource, level - 1);

                    _progressBar.foregroundWidget = _barNext;
                    _progressBar.foregroundWidget.width = 648;

                    _progressBar.StartValue = 0;
                    _progressBar.EndValue = param.GetTottalBonus(resource);
                    _progressBar.CurrentValue = param.GetBonusOnLvl(resource, level - 1) + levelParm.ExpBonus;

                    _label.Alias = "exp_bonus";

                    // The accumulated bonus is rounded to a whole number, and the gain is printed
                    // as stored.
                    _valueLabel.text = Mathf.RoundToInt(param.GetBonusOnLvl(resource, level - 1)).ToString() + "+" + levelParm.ExpBonus.ToString() + "%";
                }
                break;
            case eCurrency.E_MONEY:
                {
                    _moneyIcon.gameObject.SetActive(true);
                    _progressBar.foregroundWidget.width = 688;

                    _progressBar.StartValue = 0;
                    _progressBar.EndValue = param.GetTottalBonus(resource);
                    _progressBar.CurrentValue = param.GetBonusOnLvl(resource, level - 1);

                    _progressBar.foregroundWidget = _barNext;
                    _progressBar.foregroundWidget.width = 688;


                    _progressBar.StartValue = 0;
                    _progressBar.EndValue = param.GetTottalBonus(resource);
                    _progressBar.CurrentValue = param.GetBonusOnLvl(resource, level - 1) + levelParm.MoneyBonus;

                    _label.Alias = "money_bonus";
                    // The money label has no percent sign, unlike XP and PvP.
                    _valueLabel.text = Mathf.RoundToInt(param.GetBonusOnLvl(resource, level - 1)).ToString() + "+" + levelParm.MoneyBonus.ToString();
                }
                break;
            case eCurrency.E_PVP_RATING:
                {
                    _pvpIcon.gameObject.SetActive(true);
                    _progressBar.foregroundWidget.width = 706;

                    _progressBar.StartValue = 0;
                    _progressBar.EndValue = param.GetTottalBonus(resource);
                    _progressBar.CurrentValue = param.GetBonusOnLvl(resource, level - 1);

                    _progressBar.foregroundWidget = _barNext;
                    _progressBar.foregroundWidget.width = 706;

                    _progressBar.StartValue = 0;
                    _progressBar.EndValue = param.GetTottalBonus(resource);
                    _progressBar.CurrentValue = param.GetBonusOnLvl(resource, level - 1) + levelParm.PvPBonus;

                    _label.Alias = "pvp_bonus";
                    // The PvP label appends a percent sign like XP.
                    _valueLabel.text = Mathf.RoundToInt(param.GetBonusOnLvl(resource, level - 1)).ToString() + "+" + levelParm.PvPBonus.ToString() + "%";
                }
                break;
        }
    }
}
