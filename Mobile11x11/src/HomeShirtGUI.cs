/*
 * On every enable, tints this sprite with the team kit's primary colour and restyles the child
 * Decor sprite from the kit type and secondary colour.
 */
using Mobile11x11;
using UnityEngine;

public class HomeShirtGUI : MonoBehaviour
{
    private void OnEnable()
    {
         GetComponent<UISprite>().color = Globals.Instance.State.Team.Kit.PrimaryColor;

        transform.FindChild("Decor").GetComponent<UISprite>().spriteName = "shirt_part_small_" + Globals.Instance.State.Team.Kit.Type;
        transform.FindChild("Decor").GetComponent<UISprite>().color = Globals.Instance.State.Team.Kit.SecondaryColor;

    }
}
