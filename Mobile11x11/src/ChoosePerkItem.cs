using System;
using Library11x11;
using Selravex.UI;
using UnityEngine;

/// <summary>
/// One perk on offer after the perk course: its icon, name and a button that takes it.
/// </summary>
public class ChoosePerkItem : MonoBehaviour
{
	[SerializeField]
	private PerkIcon _icon;

	[SerializeField]
	private SelravexUILabel _nameLabel;

	[SerializeField]
	private UIButton _button;

	public void Init(Pair<Perk, int> perk, Action<Pair<Perk, int>> onSelect)
	{
		_icon.SetPerk(perk);
		_nameLabel.Alias = perk.First.ToString();
		EventDelegate.Add(_button.onClick, () => onSelect(perk));
	}
}
