/*
 * Chooses one action for a player row from its process, injury, stamina and training availability,
 * then restyles the button sprite and label to match. On click it raises the chosen action as an
 * int together with the row. The button is greyed and disabled only on the change into
 * InsufficientCoach and restored only on the change out of it, so repeated sets with the same
 * state leave the button alone.
 */
using Library11x11;
using Mobile11x11;
using Selravex;
using Selravex.UI;
using UnityEngine;

public class PlayerActionCell : BaseCell
{
    public UIButton Button;
    public SelravexUILabel Label;

    private ActionType type = ActionType.None;

    public enum ActionType
    {
        None,
        InsufficientCoach,
        Finish,
        Train,
        Heal,
        RegStamina,
    }

    public override object Data
    {
        set
        {
            base.Data = value;
			var prev = type;
            Player player = (Player)value;

			// A player in training gets Finish before an injury is considered.
			if (player.Process == ePlayerProcessType.E_TRAINING)
				type = ActionType.Finish;
			else if (player.HasInjury)
				type = ActionType.Heal;
			else if (player.Stamina < 100)
				type = ActionType.RegStamina;
			else
            {
                eShopProblems shopProblem;
                
                // When training is unavailable for a reason other than the three flags tested
                // below, type keeps the value from the previous Data set.
                if (!Globals.Instance.CkTrainAvailability(player, out shopProblem))
                {
                    if ((shopProblem & eShopProblems.E_NOT_ENOUGH_COACH) != 0)
                        type = ActionType.InsufficientCoach;
                    else if ((shopProblem & eShopProblems.E_NOT_ENOUGH_RESOURCES_XP) != 0 ||
                        (shopProblem & eShopProblems.E_NOT_ENOUGH_MANAGER_LEVEL) != 0)
                        type = ActionType.Train;
                }
                else
                    type = ActionType.Train;
            }

			if (prev != ActionType.InsufficientCoach && type == ActionType.InsufficientCoach)
			{
				Button.GetComponent<SelravexUISprite>().SetGrayscale(true);
				Button.GetComponent<ButtonScaleLighting>().enabled = false;
				Button.SetState(UIButtonColor.State.Disabled, true);
			}
			else if (prev == ActionType.InsufficientCoach && type != ActionType.InsufficientCoach)
			{
				Button.GetComponent<SelravexUISprite>().SetGrayscale(false);
				Button.GetComponent<ButtonScaleLighting>().enabled = true;
				Button.SetState(UIButtonColor.State.Normal, true);
			}

            // InsufficientCoach still shows a train label; only the disabled grey button above
            // tells it apart from Train.
            switch (type)
            {
                case ActionType.InsufficientCoach:
					Button.normalSprite = "orange_btn";
                    Label.Alias = "action_train";
                    break;
				case ActionType.Finish:
					Button.normalSprite = "green_btn";
					Label.Alias = "finish";
					break;
				case ActionType.Train:
					Button.normalSprite = "orange_btn";
					Label.Alias = "new_train";
					break;
				case ActionType.Heal:
					Button.normalSprite = "red_btn";
					Label.Alias = "heal";
					break;
				case ActionType.RegStamina:
					Button.normalSprite = "red_btn";
					Label.Alias = "regenerate_stamina";
					break;
            }
		}
	}

    public void OnClick()
    {
        // Listeners get the enum's ordinal with the row: Finish sends 2, Train 3, Heal 4.
        callEvent((int)this.type, Row);
    }
}
