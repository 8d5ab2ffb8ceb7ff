using Mobile11x11;
using Selravex.UI;
using UnityEngine;

/// <summary>
/// Body of the boosters confirmation: what the boosters are spent on (a new transfer list, the
/// team's stamina, the next championship match) and how many they are.
/// </summary>
public class ConfirmResourceUseContent : MonoBehaviour
{
	[SerializeField]
	private SelravexUILabel _textLabel;

	[SerializeField]
	private SelravexUILabel _priceLabel;

	/// <summary>
	/// The price shown is the one the continue button checks when it is pressed.
	/// </summary>
	public void Init(ConfirmResourceUseDialog.ConfirmType type)
	{
		GameState state = Singleton<Globals>.Instance.State;
		int price = 0;
		switch (type)
		{
			case ConfirmResourceUseDialog.ConfirmType.Transfer:
				_textLabel.Alias = "confirm_update_transfer";
				price = state.Transfer.GetNextRefreshPrice();
				break;
			case ConfirmResourceUseDialog.ConfirmType.Stamina:
				_textLabel.Alias = "confirm_regen_stamina";
				price = state.Team.GetNextStaminaRefreshPrice();
				break;
			case ConfirmResourceUseDialog.ConfirmType.Championship:
				_textLabel.Alias = "confirm_skip_championship";
				price = state.Championship.CurrentDivision.GetNextRefreshPrice();
				break;
		}
		_priceLabel.Alias = "image_value58";
		_priceLabel.Format("booster_icon_big", price);
	}
}
