/*
 * Makes each grid child a language button. A click parses the name of the child's label object as
 * a SystemLanguage and passes it to OnItemClick, which must be set before any click.
 */
using System;
using Selravex.UI;
using UnityEngine;

public class ChooseLanguageContent : MonoBehaviour
{
	[SerializeField]
	private UIGrid _grid;

	public Action<SystemLanguage> OnItemClick;

	private void Start()
	{
		foreach (Transform child in _grid.GetChildList())
		{
			UIEventListener.Get(child.gameObject).onClick += OnLanguageClick;
		}
	}

	private void OnLanguageClick(GameObject go)
	{
		// Enum.Parse throws if the label object's name is not a SystemLanguage member.
		SystemLanguage systemLanguage = (SystemLanguage)(int)Enum.Parse(typeof(SystemLanguage), go.GetComponentInChildren<SelravexUILabel>().name);
		OnItemClick(systemLanguage);
	}
}
