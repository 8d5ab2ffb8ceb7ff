/*
 * A table row whose Width is 29 more than its widget. For example, setting Width to 1000 gives a
 * widget width of 971 and reads back 1000. Backgrounds alternate by position. The hover highlight
 * stays on while the pointer moves from the row onto a child inside it, and turns off when the
 * pointer leaves both.
 */
using UnityEngine;

public class PlayerListTableRow : BaseRow
{
	public override int Width
	{
		get
		{
			return GetComponent<UIWidget>().width + 29;
		}
	    
		set
		{
			GetComponent<UIWidget>().width = value - 29;
		}
	}

	public override int Height
	{
		get
		{
			return GetComponent<UIWidget>().height;
		}

		set
		{
			GetComponent<UIWidget>().height = value;
		}
	}

	[SerializeField] protected UISprite bgGray;
	[SerializeField] protected UISprite bgWhite;
	[SerializeField] protected UISprite bgHover;
	[SerializeField] protected UISprite bgBlueOverlay;
	[SerializeField] protected UISprite bgRedOverlay;

	[System.NonSerialized]
	public ShirtCell ShirtCell;
	[System.NonSerialized]
	public PlayerActionInfoCell InfoCell;
	[System.NonSerialized]
	public PlayerListActionCell ActionCell;
	[System.NonSerialized]
	public PlayerSkillCell SkillCell;
	[System.NonSerialized]
	public PlayerStaminaCell StaminaCell;

	public override void OnUpdatePosition(int pos)
	{
		// Position 0 shows gray and position 1 shows white, and so on alternately.
		bool even = pos % 2 == 0;
		bgWhite.gameObject.SetActive(!even);
		bgGray.gameObject.SetActive(even);
	}

	public void onHoverOver()
	{
		bgHover.gameObject.SetActive(true);
	}

	//workaround to trigger onHover listener of rows every time mouse moved from row to item in it
	public void onHoverOut()
	{
		// Each handler is removed before it is added, so a child that is hovered many times holds
		// exactly one copy of each.
		if (UICamera.hoveredObject && NGUITools.IsChild(content.transform, UICamera.hoveredObject.transform))
		{
			UIEventListener.Get(UICamera.hoveredObject).onHover -= onHoverChild;
			UIEventListener.Get(UICamera.hoveredObject).onHover += onHoverChild;
			UIEventListener.Get(UICamera.hoveredObject).onDragOut -= onDragOutChild;
			UIEventListener.Get(UICamera.hoveredObject).onDragOut += onDragOutChild;
		}
		else
		{
			bgHover.gameObject.SetActive(false);
		}
	}

	public void onHoverChild(GameObject go, bool state)
	{
		// The highlight turns off once the pointer leaves the child.
		if (!state)
		{
			bgHover.gameObject.SetActive(false);
		}
	}

	public void onDragOutChild(GameObject go)
	{
		// After a drag out, the highlight turns off only if the pointer is no longer over
		// something inside the row's content.
		if (!UICamera.hoveredObject || !NGUITools.IsChild(content.transform, UICamera.hoveredObject.transform))
		{
			bgHover.gameObject.SetActive(false);
		}
	}
}
