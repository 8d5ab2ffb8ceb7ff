/*
 * Shows a stadium banner painted in the team's kit colours. CreateStella attaches it under a
 * parent and places it, Start paints it and subscribes to kit-change events, OnDestroy drops that
 * subscription, and a click opens ChooseFormDialog.
 */
using UnityEngine;

using Mobile11x11;
using Selravex.UI;
using Selravex.Utils;
using Selravex;

public class StadiumStella : MonoBehaviour
{
	public SelravexUISprite Back, Decor,Decor2;

	public static StadiumStella CreateStella(GameObject parrent)
	{
		var stella = parrent.AddChild<StadiumStella>(GlobalVars.StadiumStellaPath);

		// The banner position is fixed in the stadium's local space, at (296.5, 188.5).
		stella.transform.localPosition = new Vector2(445 - 148.5f, -262 + 450.5f);
		
		// The depth comes from the parent's CalculateNextDepth, so the banner sorts after the
		// widgets the parent already holds.
		stella.gameObject.AdjustDepth(parrent.CalculateNextDepth());

		return stella;
	}

	void Start()
	{
		GetComponent<UIForwardEvents>().target = CenterMenu.Instance.Map.gameObject;
		// Painting once before subscribing gives the right colours straight away, without waiting
		// for the first FORM_CHANGED event.
		OnFormChanged();
		EventManager.Instance.addEventListener(InGameEvent.FORM_CHANGED, OnFormChanged);
	}

	void OnDestroy()
	{
		// Pairs with the subscription in Start, so the event manager stops calling OnFormChanged
		// on a destroyed component.
		EventManager.Instance.removeEventListener(InGameEvent.FORM_CHANGED, OnFormChanged);
	}

	void OnClick()
	{
		ChooseFormDialog.Show();
	}

	private void OnFormChanged(ExtentionBehaviour.CallEventArgs e = null)
	{
		Back.color = Globals.Instance.State.Team.Kit.PrimaryColor;
		Decor.spriteName = "stella_part_" + Globals.Instance.State.Team.Kit.Type;
		Decor.color = Globals.Instance.State.Team.Kit.SecondaryColor;

		// Kit types from FirstVipShirtID upward add a third decor layer tinted with ThirdColor.
		Decor2.gameObject.SetActive(Globals.Instance.State.Team.Kit.Type >= GlobalVars.FirstVipShirtID);
		if (Globals.Instance.State.Team.Kit.Type >= GlobalVars.FirstVipShirtID)
		{
			Decor2.spriteName = "stella_part_" + Globals.Instance.State.Team.Kit.Type + "_2";
			Decor2.color = Globals.Instance.State.Team.Kit.ThirdColor;
		}
	}
}
