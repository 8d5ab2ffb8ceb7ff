/*
 * Shows a tab's selected or unselected look. The collider comes from Awake, so Select works only
 * after Awake has run.
 */
using Selravex.UI;
using System;
using UnityEngine;

public class TabFilterButton : MonoBehaviour
{
	public SelravexUISprite Back;

	public SelravexUISprite SecondBack;

	public SelravexUISprite Tip;

	public SelravexUILabel Label;

	public UIEventListener EventListener;

	public Enum ButtonType;

	private Collider _collider;

	public bool Select
	{
		set
		{
			if (value)
			{
				Back.color = Color.white;
				Label.color = Color.black;
				Tip.gameObject.SetActive(true);
				// A selected tab turns its collider off so it cannot be clicked again, and
				// deselecting turns it back on.
				_collider.enabled = false;
			}
			else
			{
				Back.color = new Color32(96, 96, 96, byte.MaxValue);
				Label.color = Color.white;
				Tip.gameObject.SetActive(false);
				_collider.enabled = true;
			}
			// The second background always copies the main one: white when selected, grey 96
			// otherwise.
			SecondBack.color = Back.color;
		}
	}

	private void Awake()
	{
		_collider = GetComponent<Collider>();
	}
}
