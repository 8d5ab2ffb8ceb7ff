/*
 * Shows the cost that goes with a player's next action: the XP needed for training, the remaining
 * time and finish cost while training, or a transfer price. Otherwise both labels are hidden. The
 * info type comes from process, injury, stamina and shop checks. A Transfer type set through Type
 * is kept across Data sets and skips that choice.
 */
using Library11x11;
using Mobile11x11;
using Selravex.UI;
using UnityEngine;

public class PlayerActionInfoCell : BaseCell
{
	public enum InfoType
	{
		None,
		Xp,
		TrainingTime,
		HealingTime,
		Transfer,
	}

    public SelravexUILabel TimeLabel;
    public SelravexUILabel ValueLabel;
    private InfoType type = InfoType.None;

    public InfoType Type
    {
        get { return type; }
        set { type = value; }
    }

    public override object Data
    {
        set
        {
            base.Data = value;

            Player player = (Player) value;

			// Transfer is only set from outside through Type. Resetting to None first keeps a
			// TrainingTime or Xp from an earlier player from carrying over, and leaves None when
			// no shop flag matches.
			if (type != InfoType.Transfer)
			{
				type = InfoType.None;
				if (player.Process == ePlayerProcessType.E_TRAINING)
	                type = InfoType.TrainingTime;
				else if (player.HasInjury)
	                type = InfoType.HealingTime;
	            else if (player.Stamina < 100)
	                type = InfoType.None;
	            else
	            {
	                eShopProblems shopProblem;
	                if (!Globals.Instance.CkTrainAvailability(player, out shopProblem))
	                {
	                    if ((shopProblem & eShopProblems.E_NOT_ENOUGH_COACH) != 0 ||
	                        (shopProblem & eShopProblems.E_NOT_ENOUGH_MANAGER_LEVEL) != 0)
	                        type = InfoType.None;
	                    else if ((shopProblem & eShopProblems.E_NOT_ENOUGH_RESOURCES_XP) != 0)
	                        type = InfoType.Xp;
	                }
	                else
	                    type = InfoType.Xp;
	            }
			}

			switch (type)
            {
                case InfoType.Xp:
                    TimeLabel.gameObject.SetActive(false);
                    ValueLabel.gameObject.SetActive(true);
                    ValueLabel.Alias = "image_value47";
					// Shows the Experience of the threshold entry whose Level equals the player's
					// current level.
					ValueLabel.Format("xp_icon_big", Globals.Instance.Parms.PlayerThresholds.Find(ts => ts.Level == player.Level).Experience);
                    break;
                case InfoType.TrainingTime:
                    TimeLabel.gameObject.SetActive(true);
                    ValueLabel.gameObject.SetActive(true);
                    // ProcessTime is cast to int before it is formatted, so any fraction is
                    // dropped.
                    Utils.FormatTime((int)player.ProcessTime, TimeLabel, "time");
                    ValueLabel.Alias = "image_value47";
                    ValueLabel.Format("booster_icon_big", player.FinishProcessCost);
                    break;
				case InfoType.Transfer:
					TimeLabel.gameObject.SetActive(false);
                    ValueLabel.gameObject.SetActive(true);
					ValueLabel.Alias = "image_value47";
					// The cast relies on Transfer being set only for TransferSlot data; for any
					// other Player, as yields null.
					ValueLabel.Format("money_icon_big", (player as TransferSlot).Price);
					break;
                default:
                    TimeLabel.gameObject.SetActive(false);
                    ValueLabel.gameObject.SetActive(false);
                    break;
            }
            UpdateAlign();
        }
    }

    protected override void UpdateWidth()
    {
        UpdateAlign();
    }
}
