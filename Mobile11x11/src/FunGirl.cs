/*
 * Colors and textures the layered kit images on this object from the team's kit in Start, and VIP
 * kits get a third layer.
 */
using UnityEngine;
using Mobile11x11;

public class FunGirl : MonoBehaviour
{
    [SerializeField]
    private UITexture _back, _decor, _decor2;

    void Start()
    {
        KitInfo ki = Singleton<Globals>.Instance.State.Team.Kit;
        _back.color = ki.PrimaryColor;
        // The decor path is built by swapping every "b" in the back texture's name for the kit
        // type number.
        _decor.mainTexture = GlobalLoad.Get<Texture2D>(GlobalVars.TutorialTexturesPath + _back.mainTexture.name.Replace("b", ki.Type.ToString()) + ".png", string.Empty);
        _decor.color = ki.SecondaryColor;
        if (ki.Type >= GlobalVars.FirstVipShirtID)
        {
            _decor2.gameObject.SetActive(true);
            _decor2.mainTexture = GlobalLoad.Get<Texture2D>(GlobalVars.TutorialTexturesPath + _decor.mainTexture.name + "_2.png", string.Empty);
            _decor2.color = ki.ThirdColor;
        }
    }
}
