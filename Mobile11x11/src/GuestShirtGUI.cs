/*
 * At Start, tints this sprite with the current opponent's primary kit colour and gives the child
 * "Decor" the kit-type overlay sprite in the secondary colour.
 */
using UnityEngine;

public class GuestShirtGUI : MonoBehaviour {
	// Use this for initialization
	void Start () {
		GetComponent<UISprite>().color = Singleton<Mobile11x11.Globals>.Instance.State.CurrentMatch.Opponent.Kit.PrimaryColor;
		transform.FindChild("Decor").GetComponent<UISprite>().spriteName = "shirt_part_small_" + Singleton<Mobile11x11.Globals>.Instance.State.CurrentMatch.Opponent.Kit.Type.ToString();
		transform.FindChild("Decor").GetComponent<UISprite>().color = Singleton<Mobile11x11.Globals>.Instance.State.CurrentMatch.Opponent.Kit.SecondaryColor;
	}
}
