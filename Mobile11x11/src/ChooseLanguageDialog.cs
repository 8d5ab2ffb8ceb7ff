using System;
using UnityEngine;

/// <summary>
/// Language picker from the settings: a tap on a language hands it to the caller and closes the
/// dialog.
/// </summary>
public class ChooseLanguageDialog : MainDialog
{
	private ChooseLanguageContent _content;

	public static ChooseLanguageDialog Show(Action<SystemLanguage> onSelect)
	{
		ChooseLanguageDialog dialog = SelravexUIRoot.Instance.Mount<ChooseLanguageDialog>("choose_language_dialog");
		// Mount may return null, and then nothing is shown.
		if (dialog != null)
		{
			dialog._content.OnItemClick = lang =>
			{
				dialog.DestroyDialog();
				onSelect(lang);
			};
		}
		return dialog;
	}

	protected override void Awake()
	{
		base.Awake();
		CreateDialog();
		Title = "choose_language";
		_content = AddContent<ChooseLanguageContent>(GlobalVars.ChooseLanguageContentPath);
		SetContentPad(40, 40, 40, 40);
	}
}
