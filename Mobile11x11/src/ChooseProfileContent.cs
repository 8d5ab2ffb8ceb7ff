using System;
using Selravex.UI;
using UnityEngine;

/// <summary>
/// The two profiles a login can go on with: the primary account's (or a new one when that account
/// has none) and the secondary account's, each with its club name and a button.
/// </summary>
public class ChooseProfileContent : MonoBehaviour
{
	[SerializeField]
	private SelravexUILabel _primaryNameLabel;

	[SerializeField]
	private UIButton _primaryButton;

	[SerializeField]
	private SelravexUILabel _secondaryNameLabel;

	[SerializeField]
	private UIButton _secondaryButton;

	public Action OnPrimaryClick;

	public Action OnSecondaryClick;

	private void Awake()
	{
		EventDelegate.Add(_primaryButton.onClick, () => OnPrimaryClick());
		EventDelegate.Add(_secondaryButton.onClick, () => OnSecondaryClick());
	}

	public void Init(selrizoProfileInfo info)
	{
		if (info.IsPrimaryProfileAvailable)
			_primaryNameLabel.text = info.Profile.primary_profile.detailed_profile.display_name;
		else
			_primaryNameLabel.Alias = "new_profile";
		_secondaryNameLabel.text = info.Profile.secondary_profile.detailed_profile.display_name;
	}
}
