using System;
using UnityEngine;
using Library11x11;
using Mobile11x11;

/// <summary>
/// Represents struct for button of a dialog.
/// </summary>
public struct ButtonInfo
{
	/// <summary>
	/// Value type, so copying a ButtonInfo copies every field; changes to a copy do not reach the
	/// caller's instance.
	/// </summary>
	public ButtonType Type;
	public string Alias;
	public bool AdjustWidthToLabel;
	public string ButtonTag;
	/// <summary>
	/// NGUI callback invoked when the button is pressed; may be left null when the struct is
	/// default-constructed.
	/// </summary>
	public EventDelegate.Callback Callback;
}

/// <summary>
/// Represents a value for location of some data inside table cell.
/// </summary>
public enum CellDataAlign
{
	/// <summary>
	/// Explicit values are fixed so the numbers stay stable if members are reordered.
	/// </summary>
	Left = 0,
	Center = 1,
	Right = 2
}
/// <summary>
/// Represents type of button used in dialog.
/// </summary>
public enum ButtonType
{
	DialogBlue,
	DialogGreen,
	DialogOrange,
	DialogRed,
	DialogPurple
}
/// <summary>
/// Represents type of building button.
/// </summary>
public enum BuildingButtonType
{
	Build,
	Upgrade,
	Transfer,
	FinishNow,
	Kit,
	Tactics,
	CollectMoney,
	CollectExp,
	CollectUnionPoint,
	Specialists,
	MasterClass,
	CreateGuild,
	AdminGuild,
	MyGuild,
	JoinTheGuild,
	HallOfFame,
}
