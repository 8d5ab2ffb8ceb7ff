/*
 * Draws a profile avatar from a Player: shirt, number colors, head and hand skin color, stamina,
 * injury icon and rarity styling. Assigning Player is the only entry point and sets every part.
 * For an injured player it subscribes to healing and injury-type events; those handlers act only
 * when the event names this player. OnDestroy removes both listeners.
 */
using Library11x11;
using selrizo;
using Mobile11x11;
using Selravex.Extentions;
using Selravex.UI;
using Selravex.Utils;
using UnityEngine;

public class PlayerProfileAvatar : MonoBehaviour
{
	[SerializeField] private BigShirt _bigShirt;
	[SerializeField] private SelravexUILabel _number;
	[SerializeField] private PlayerHeadComposer _headComposer;
	[SerializeField] private SelravexUISprite _injuryIcon;
	[SerializeField] private PlayerStamina _stamina;
	[SerializeField] private SelravexUISprite _border;
	[SerializeField] private SelravexUISprite _coloredBorder;
	[SerializeField] private SelravexUISprite _stripes;
	[SerializeField] private SelravexUISprite _bg;
	[SerializeField] private SelravexUISprite _rareHighlight;
	[SerializeField] private SelravexUISprite _heands;

	private Player _player;

	public Player Player
	{
		set
		{
			_player = value;
			_bigShirt.Player = value;
			// Goalkeepers get a fixed black number with a white outline instead of kit colors.
			if (_player.Position != Positions.GK)
			{
				_number.color = _player.KitInfo.GetShirtNumberColor();
				_number.effectColor = _player.KitInfo.GetShirtOutlineColor();
			}
			else
			{
				_number.color = Color.black;
				_number.effectColor = Color.white;
			}

			_stamina.Player = _player;
			_headComposer.Head = _player.PlayerHead;
			_heands.color = Globals.Instance.Parms.FaceParameters.GetSkinColor(_player.PlayerHead.SkinColor);
			// A number of 0 hides the label, as the Number setter shows.
			Number = _player.Number;
			if (_player.HasInjury)
			{
				_injuryIcon.gameObject.SetActive(true);
				// HEAVY gets Injury_icon. Any other injury type gets the light icon.
				_injuryIcon.spriteName = _player.Injury == InjuryType.HEAVY ? "Injury_icon" : "Injury_light_icon";
				// Subscribed only when the player is injured. The removals in OnDestroy run either
				// way.
				EventManager.Instance.addEventListener(InGameEvent.PLAYER_HEALING_END, HealEnd);
				EventManager.Instance.addEventListener(InGameEvent.PLAYER_INJURY_TYPE_CHANGE, OnInjuryChange);
			}

			SetupRarity();
		}
	}

	public int Number
	{
		set
		{
			if (value == 0)
			{
				_number.gameObject.SetActive(false);
			}
			else
			{
				_number.text = value.ToString();
			}
		}
	}

	private void HealEnd(ExtentionBehaviour.CallEventArgs arg)
	{
		if (arg.Content == _player)
		{
			_injuryIcon.gameObject.SetActive(false);
		}
	}

	private void OnInjuryChange(ExtentionBehaviour.CallEventArgs arg)
	{
		if (arg.Content == _player)
		{
			// Any injury-type change for this player switches the icon to the light version.
			_injuryIcon.spriteName = "Injury_light_icon";
		}
	}

	private void OnDestroy()
	{
		EventManager.Instance.removeEventListener(InGameEvent.PLAYER_HEALING_END, HealEnd);
		EventManager.Instance.removeEventListener(InGameEvent.PLAYER_INJURY_TYPE_CHANGE, OnInjuryChange);
	}

	private void SetupRarity()
	{
		var rarity = Globals.Instance.Parms.RarityParams.GetPlayerRarityById(_player.RarityId);
		// BLACK gets a black gradient, a gold silhouette and colored stripes. PURPLE gets a
		// gradient. All others get the plain background.
		switch (rarity.Rarity)
		{
			case eRarity.BLACK:
				_bg.spriteName = "player_bg_gradient_black";
				_rareHighlight.spriteName = "silhouette_gold_full";
				_stripes.color = RarityParams.BLACK_STRIPES_COLOR;
				break;
			case eRarity.PURPLE:
				_bg.spriteName = "player_bg_gradient";
				_rareHighlight.spriteName = "silhouette_full";
				break;
			default:
				_bg.spriteName = "player_bg";
				_rareHighlight.spriteName = "silhouette_full";
				break;
		}

		_bg.color = rarity.ProfileAvatarColor;

		// Stripes and the colored border are switched on for every rarity except REGULAR. Nothing
		// here switches them off again.
		if (rarity.Rarity != eRarity.REGULAR)
		{
			_stripes.gameObject.SetActive(true);
			_coloredBorder.gameObject.SetActive(true);
			_coloredBorder.color = rarity.BorderColor;
		}
	}
}
