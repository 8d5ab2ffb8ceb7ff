/*
 * On Start, fills the division-finished popup from the current division: the player's final
 * position, whether the team moves up, moves down or stays, and the end-of-division reward. The
 * reward label's alias is chosen by how many reward kinds are non-zero, with an icon name and an
 * amount per kind. The text label is then placed to the left of the centred values.
 */
using UnityEngine;
using Mobile11x11;

public class ChampionshipFinishedContent : MonoBehaviour
{
    [SerializeField] private Selravex.UI.SelravexUILabel _positionLabel;
    [SerializeField] private Selravex.UI.SelravexUILabel _divisionLabel;
    [SerializeField] private Selravex.UI.SelravexUILabel _divisionValue;
    [SerializeField] private Selravex.UI.SelravexUILabel _rewardValueLabel;
    [SerializeField] private Selravex.UI.SelravexUILabel _rewardTextLabel;

    private void Start()
    { 
        var position = Globals.Instance.State.Championship.CurrentDivision.GetPlayerPosition();

        _positionLabel.Format(position);
        // Positions 1 to 3 end with an exclamation mark, all others with a period.
        _positionLabel.text += (position <= 3) ? "!" : ".";

        // Positions 1 and 2 move up unless already in division 1. Position 7 or lower moves down
        // unless already in the last configured division. For example, 7th in division 2 of 3
        // shows 3.
        if (position <= 2 && Globals.Instance.State.Championship.CurrentDivision.Number > 1)
        {
            _divisionLabel.Alias = "championship_go_up";
            _divisionValue.text = (Globals.Instance.State.Championship.CurrentDivision.Number - 1).ToString();
        } else if (position >= 7 && Globals.Instance.State.Championship.CurrentDivision.Number < Globals.Instance.Parms.ChampionshipParms.Divisions.Count)
        {
            _divisionLabel.Alias = "championship_go_down";
            _divisionValue.text = (Globals.Instance.State.Championship.CurrentDivision.Number + 1).ToString();
        } else
        {
            _divisionLabel.Alias = "championship_stay_current";
            _divisionValue.text = Globals.Instance.State.Championship.CurrentDivision.Number.ToString();
        }

        var reward = Globals.Instance.State.Championship.CurrentDivision.GetEndDivisionReward();
        // Adds two format arguments for each non-zero kind, an icon and an amount; exp and money
        // alone give 4 and the alias quest_reward4.
        var rCountReward = 0;

        if (reward.Exp > 0)
        {
            rCountReward += 2;
        }
        if (reward.Money > 0)
        {
            rCountReward += 2;
        }
        if (reward.Boosters > 0)
        {
            rCountReward += 2;
        }
        if (reward.ManagerExp > 0)
        {
            rCountReward += 2;
        }
        if(rCountReward > 0)
        {
             _rewardValueLabel.Alias = "quest_reward" + rCountReward.ToString();
            object[] objs = new object[rCountReward];

            // The counter is reused as the write index. Each kind fills slots i and i+1 and image
            // slot i/2, in the order manager exp, exp, money, boosters, and each kind gets its own
            // vertical icon offset.
            rCountReward = 0;

            if (reward.ManagerExp > 0)
            {
                objs[rCountReward] = "manager_icon_big";
                objs[rCountReward + 1] = reward.ManagerExp;
                _rewardValueLabel.ImagesInfo[rCountReward / 2].CustomOffsetY = 0;
                rCountReward += 2;
            }

            if (reward.Exp > 0)
            {
                objs[rCountReward] = "xp_icon_big";
                objs[rCountReward + 1] = reward.Exp;
                _rewardValueLabel.ImagesInfo[rCountReward / 2].CustomOffsetY = 10;
               rCountReward += 2;
            }

            if (reward.Money > 0)
            {
                objs[rCountReward] = "money_icon_big";
                objs[rCountReward + 1] = reward.Money;
                _rewardValueLabel.ImagesInfo[rCountReward/2].CustomOffsetY = 10;
                rCountReward += 2;
            }

            if (reward.Boosters > 0)
            {
                 objs[rCountReward] = "booster_icon_big";
                 objs[rCountReward + 1] = reward.Boosters;
                 _rewardValueLabel.ImagesInfo[rCountReward/2].CustomOffsetY = 6;

            }

           _rewardValueLabel.Format(objs);

            int lmod = Mathf.RoundToInt((_rewardTextLabel.width + 30)/2);
            _rewardTextLabel.transform.localPosition = new Vector3(Mathf.RoundToInt(lmod - _rewardValueLabel.GetLinesWidth() / 2 - 30), _rewardValueLabel.transform.localPosition.y + _rewardValueLabel.GetLinePositionByText(0).y);
            _rewardValueLabel.transform.localPosition = new Vector3(lmod, _rewardValueLabel.transform.localPosition.y);
        } else
        {
            // With no reward, both reward labels are hidden.
            _rewardTextLabel.gameObject.SetActive(false);
            _rewardValueLabel.gameObject.SetActive(false);
        }
    }
}
