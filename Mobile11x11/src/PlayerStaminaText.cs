/*
 * Shows one player's stamina as a percentage on a background coloured in four bands. It refreshes
 * when a stamina-change event names this same player object, with the listener held between Start
 * and OnDestroy.
 */
using Library11x11;
using Mobile11x11;
using UnityEngine;

public class PlayerStaminaText : MonoBehaviour
{
	public UISprite Bg;
	public Selravex.UI.SelravexUILabel StaminaLabel;
	
	Player _player;

	void Start()
	{
		EventManager.Instance.addEventListener(InGameEvent.PLAYER_STAMINA_CHANGED, UpdateData);
	}

	void OnDestroy()
	{
		EventManager.Instance.removeEventListener(InGameEvent.PLAYER_STAMINA_CHANGED, UpdateData);
	}
	
	public Player Player
	{
		get
		{
			return _player;
		}
		set
		{
			_player = value;
			SetStamina(_player.Stamina);
		}
	}

	void SetStamina(int val)
	{
		StaminaLabel.text = val + "%";
		// Below Borders[0], below Borders[1], below 100, and 100 or more each get their own
		// colour, so a value equal to a border falls into the higher band.
		if (val < Globals.Instance.Parms.StaminaRegeneration.Borders[0])
		{
			Bg.color = new Color32(237, 88, 88, 255);
		}
		else if (val < Globals.Instance.Parms.StaminaRegeneration.Borders[1])
		{
			Bg.color = new Color32(255, 200, 8, 255);
		}
		else if (val < 100)
		{
			Bg.color = new Color32(0x9d, 0xcb, 0x12, 255);
		}
		else
		{
			Bg.color = new Color32(15, 170, 60, 255);
		}
	}

	void UpdateData(ExtentionBehaviour.CallEventArgs arg)
	{
		if (_player == arg.Content)
		{
			SetStamina(_player.Stamina);
		}
	}
}
