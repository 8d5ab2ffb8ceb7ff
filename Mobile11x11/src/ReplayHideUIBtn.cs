/*
 * Hides the whole UI root panel by setting its alpha to 0 when this button is clicked. Once
 * hidden, any later screen click reported by UICamera sets alpha back to 1. The screen-click
 * handler is subscribed only when Globals reports a debug build.
 */
using Mobile11x11;
using UnityEngine;

[RequireComponent(typeof(UIButton))]
public class ReplayHideUIBtn : MonoBehaviour
{
    void Start()
    {
        if (Globals.Instance.IsDebug)
        {
            UICamera.onClick += this.ScreenClick;
        }
        this.gameObject.SetActive(Globals.Instance.IsDebug);
        this.gameObject.SetActive(false);
    }
    
    
    bool visible = true;
    void ScreenClick(GameObject go)
    {
        if (!this.visible)
        {
            SelravexUIRoot.Instance.GetComponent<UIPanel>().alpha = 1;
            visible = true;
        }
    }
    void OnClick()
    {
        if (visible)
        {
            SelravexUIRoot.Instance.GetComponent<UIPanel>().alpha = 0;
            visible = false;
        }
    }
}
