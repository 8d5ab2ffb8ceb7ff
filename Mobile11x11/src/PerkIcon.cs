/*
 * Shows one perk as a square icon over a backing sprite, both tinted by the perk's level. SetPerk
 * takes a (perk, level) pair, uses the perk's own atlas sprite when one exists and otherwise falls
 * back to a generic tinted one. Pressing the icon plays a click sound and opens a header hint
 * keyed by the perk name. Size and SetPivot resize or re-anchor both sprites together.
 */
using UnityEngine;

using Library11x11;
using Selravex.UI;

public class PerkIcon : MonoBehaviour 
{
	public SelravexUISprite Back;
	public SelravexUISprite Icon;
	
	private Pair<Perk, int> _perk;
	public void SetPerk(Pair<Perk, int> perk)
	{
		_perk = perk;
		// The sprite is looked up by the perk's enum name. If the atlas has no sprite of that
		// name, the icon falls back to "perk_bg", tinted with the level color.
		if (Icon.atlas.GetSprite(perk.First.ToString()) != null)
		{
			Icon.spriteName = perk.First.ToString();
		}
		else 
		{
			Icon.spriteName = "perk_bg";
			Icon.color = ColorForBg(perk.Second);
		}
		
		Back.color = ColorForBg(perk.Second);
	}
	
	public Pair<Perk, int> Perk
	{
		get { return _perk; }
	}
	
	private global::HeaderHint hint;
	
	private void OnDestroy()
	{
		if (hint != null)
		{
			hint.Clear();
		}
	}

	private void OnPress(bool isPressed)
	{
		if (isPressed)
		{
			PlaySound();
			// Acts only on the press-down half; a release (isPressed false) does nothing.
			ShowHint();
		}
	}

	private void PlaySound()
	{
		SoundManager.Instance.PlayFX(GlobalVars.SoundButtonClick, false, 1f);
	}

	private global::HeaderHint ShowHint()
	{
		// The x offset is Back.width * (0.5 - pivotOffset.x), which gives the horizontal centre
		// relative to the pivot. For example, with width 100 and a left pivot (offset 0) it is 50.
		// The y offset is half the height less 20, so it is 30 for a height of 100.
		return Utils.AddHeaderHint(_perk.First.ToString(),
		                           this.gameObject,
		                           new Vector3(Back.width * (0.5f - Back.pivotOffset.x), Back.height / 2 - 20),
		                           true);
	}
	
	public static Color32 ColorForBg(int level)
	{
		// Levels 1 to 3 each get their own fixed color; any other level, including 0, gets opaque
		// black.
		switch (level)
		{
			case 1 : return new Color32(52, 154, 212, 255);
			case 2 : return new Color32(243, 177, 0, 255);
			case 3 : return new Color32(239, 42, 42, 255);
		}
		return new Color32(0, 0, 0, 255);
	}
	
	public int Size
	{
		// Reads only Back's width. The setter keeps both sprites square and the same size.
		get { return Back.width; }
		set 
		{ 
			Back.width = value;
			Back.height = value;
			Icon.width = value;
			Icon.height = value;
		}
	}
	
	public void SetPivot(UIWidget.Pivot p)
	{
		Back.pivot = p;
        Back.ResizeCollider();
		// Icon's local position is captured before the pivot change and restored after it. This
		// undoes any shift the pivot setter applies, so the icon's transform stays where it was.
		Vector3 t = Icon.transform.localPosition;
        Icon.pivot = p;
		Icon.transform.localPosition = t;
	}
}
