// The maker's dialog frame script: the parts of a dialog's frame prefab a dialog works with.
using UnityEngine;

public class SelravexUIDialogInfo : MonoBehaviour
{
    [SerializeField]
    private UIWidget _bg;

    [SerializeField]
    private UIPanel _contentPanel;

    [SerializeField]
    private UIWidget _modalWidget;

    [SerializeField]
    private UIWidget _spriteBg;

    public UIWidget Bg
    {
        get { return _bg; }
    }

    /// <summary>
    /// The panel the dialog's content is added to.
    /// </summary>
    public UIPanel ContentPanel
    {
        get { return _contentPanel; }
    }

    /// <summary>
    /// The widget that blocks the UI beneath a modal dialog.
    /// </summary>
    public UIWidget ModalWidget
    {
        get { return _modalWidget; }
    }

    public UIWidget SpriteBg
    {
        get { return _spriteBg; }
    }
}
