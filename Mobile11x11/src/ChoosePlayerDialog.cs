using System;
using Mobile11x11;
using selrizo;

/// <summary>
/// Picks one player from a list (a set-piece taker, or a master class trainee): a tap on a player
/// hands it to the caller and closes the dialog.
/// </summary>
public class ChoosePlayerDialog : MainDialog
{
	/// <summary>
	/// The position filter last left in the chooser; the next chooser opens on it. The screens
	/// that open the chooser set it back to eAll when they close.
	/// </summary>
	public static FilterType FilterType = FilterType.eAll;

	private ChoosePlayerContent _content;

	public static ChoosePlayerDialog Show(PlayerList players, Action<Player> onSelect, FootballerRole role)
	{
		return Show(players, onSelect, "choose_player_" + role.ToString().ToLower());
	}

	public static ChoosePlayerDialog Show(PlayerList players, Action<Player> onSelect, MasterClassType mcType)
	{
		return Show(players, onSelect, "choose_player_" + mcType.ToString().ToLower());
	}

	private static ChoosePlayerDialog Show(PlayerList players, Action<Player> onSelect, string title)
	{
		ChoosePlayerDialog dialog = SelravexUIRoot.Instance.Mount<ChoosePlayerDialog>("choose_player_dialog");
		if (dialog != null)
		{
			dialog.Title = title;
			dialog._content.Init(players, player =>
			{
				dialog.DestroyDialog();
				onSelect(player);
			}, FilterType);
		}
		return dialog;
	}

	protected override void Awake()
	{
		base.Awake();
		CreateDialog();
		_content = AddContent<ChoosePlayerContent>(GlobalVars.ChoosePlayerContentPath);
		SetContentPad(40, 40, 40, 40);
	}

	protected override void OnDestroy()
	{
		FilterType = _content.Filter;
		base.OnDestroy();
	}
}
