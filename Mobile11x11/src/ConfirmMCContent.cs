using Mobile11x11;
using selrizo;
using Selravex;
using Selravex.UI;
using UnityEngine;

/// <summary>
/// What a master class course will cost: the player, the course, its time and its price in union
/// points.
/// </summary>
public class ConfirmMCContent : MonoBehaviour
{
	[SerializeField]
	private UIWidget _avatarContainer;

	[SerializeField]
	private SelravexUILabel _descriptionLabel;

	[SerializeField]
	private SelravexUILabel _timeLabel;

	[SerializeField]
	private SelravexUILabel _priceLabel;

	public void Init(Player player, MasterClassType mcType)
	{
		PlayerAvatar avatar = SelravexUtils.AddChild<PlayerAvatar>(_avatarContainer.gameObject, GlobalVars.PlayerAvatarBigPath);
		avatar.Player = player;
		_descriptionLabel.Alias = "confirm_mc_text";
		_descriptionLabel.Format(player.GetFullName());
		MasterClassParms parms = Singleton<Globals>.Instance.Parms.MasterClassParms;
		_timeLabel.text = Utils.FormatTimeDoubleDots(parms.GetTrainTime(mcType, player));
		_priceLabel.Alias = "image_value58";
		_priceLabel.Format("union_points", parms.GetTrainPrice(mcType, player));
	}
}
