/*
 * Manages a row of tab buttons keyed by enum values. AddButton creates a button, hooks its click
 * and records it, and the button added with isSelected becomes current. A click or a direct
 * OnSelect call selects the matching tab, deselects all others and reports the chosen type through
 * OnButtonSelected.
 */
using Selravex;
using Selravex.UI;
using System;
using System.Collections.Generic;
using UnityEngine;

public class TabFilter : MonoBehaviour
{
	private Enum CurrentSelected;

	public Action<Enum> OnButtonSelected;

	private Dictionary<Enum, TabFilterButton> Buttons = new Dictionary<Enum, TabFilterButton>();

	private void Start()
	{
	}

	public TabFilterButton AddButton(Enum buttonType, bool isSelected, string alias)
	{
		TabFilterButton tabFilterButton = SelravexUtils.AddChild<TabFilterButton>(base.gameObject, GlobalVars.AllianceGridFilterButton);
		tabFilterButton.ButtonType = buttonType;
		tabFilterButton.Select = isSelected;
		tabFilterButton.EventListener.onClick += OnSelect;
		tabFilterButton.Label.Alias = alias;
		// Dictionary.Add throws if the same enum value is added twice.
		Buttons.Add(buttonType, tabFilterButton);
		if (isSelected)
		{
			CurrentSelected = buttonType;
		}
		return tabFilterButton;
	}

	public void OnSelect(GameObject go)
	{
		TabFilterButton button = go.GetComponent<TabFilterButton>();
		if (button != null)
		{
			// Clicks always pass withSound as true.
			OnSelect(button.ButtonType, true);
		}
	}

	/// <summary>
	/// A type with no button deselects every tab and raises no callback.
	/// </summary>
	public void OnSelect(Enum type, bool withSound = false)
	{
		foreach (KeyValuePair<Enum, TabFilterButton> button in Buttons)
		{
			// Enum values are boxed, so they are compared with Equals; == would compare the boxes.
			if (button.Key.Equals(type))
			{
				button.Value.Select = true;
				CurrentSelected = button.Value.ButtonType;
				if (OnButtonSelected != null)
				{
					OnButtonSelected(type);
				}
			}
			else
			{
				button.Value.Select = false;
			}
		}
	}
}
