/*
 * Player list row. Setting Data shows a blue overlay for injured players and a red one for red
 * cards, disqualification or substitution out. Its position index picks gray or white stripes, and
 * the visible stripe gets a yellow hover tint only for players with no overlay condition.
 */
using UnityEngine;
using Selravex;
using Selravex.UI;

public class PlayerRow : BaseRow {

	[SerializeField]
	protected Selravex.UI.SelravexUISprite bgGray;
	[SerializeField]
	protected Selravex.UI.SelravexUISprite bgWhite;
	[SerializeField]
	protected Selravex.UI.SelravexUISprite bgHover;
	[SerializeField]
	protected Selravex.UI.SelravexUISprite bgBlueOverlay;
	[SerializeField]
	protected Selravex.UI.SelravexUISprite bgRedOverlay;

	protected SelravexUISprite bgCurrent;

	protected Mobile11x11.Player _player;

	public override object Data
	{
		set 
		{   base.Data = value;
			_player = (Mobile11x11.Player)value;
			if (_player.HasInjury) {
				bgBlueOverlay.gameObject.SetActive (true);
			} else {
				bgBlueOverlay.gameObject.SetActive (false);
			}
			//REDCARDS
			if (_player.RedCards > 0 ||
				_player.Disqualification > 0 ||
				_player.SubstOut > 0) {
				bgRedOverlay.gameObject.SetActive (true);
			} else {
				bgRedOverlay.gameObject.SetActive (false);
			}
		}
	}

	public override void OnUpdatePosition(int pos)
	{
		// Even positions show the gray background and odd ones white; bgCurrent keeps the visible
		// one for hover tinting.
		bool even = (pos%2 == 0);
		bgWhite.gameObject.SetActive(!even);
		bgGray.gameObject.SetActive(even);
		bgCurrent = even ? bgGray : bgWhite;
	}

	protected virtual bool CanHilightning {
		get {
			return !_player.HasInjury &&
				_player.RedCards == 0 &&
				_player.Disqualification == 0 &&
				_player.SubstOut == 0;
		}
	}

	/// <summary>
	/// Only players with no injury, card, disqualification or substitution get the hover tint.
	/// </summary>
	public virtual void onHoverOver() {
		if (CanHilightning) {
			bgCurrent.color = new Color32 (255, 255, 150, 255);
		}
	}

	public virtual void onHoverOut() {
		// If the pointer moved onto a child of the content, the tint stays and the child gets
		// hover and drag-out handlers, each removed before being added so it is never doubled.
		// Otherwise the tint is cleared.
		if (UICamera.hoveredObject && NGUITools.IsChild (content.transform, UICamera.hoveredObject.transform)) {
			UIEventListener.Get (UICamera.hoveredObject).onHover -= onHoverChild;
			UIEventListener.Get (UICamera.hoveredObject).onHover += onHoverChild;
			UIEventListener.Get (UICamera.hoveredObject).onDragOut -= onDragOutChild;
			UIEventListener.Get (UICamera.hoveredObject).onDragOut += onDragOutChild;
		} else {
			bgCurrent.color = Color.white;
		}
	}

	public virtual void onHoverChild(GameObject go, bool state) {
		if (state == false) {
			bgHover.gameObject.SetActive (false);
			bgCurrent.color = Color.white;
		}
	}

	public virtual void onDragOutChild(GameObject go) {
		// The tint is cleared only when the pointer is no longer over the row's content.
		if (!(UICamera.hoveredObject && NGUITools.IsChild (content.transform, UICamera.hoveredObject.transform))) {
			bgHover.gameObject.SetActive (false);
			bgCurrent.color = Color.white;
		}
	}
}
