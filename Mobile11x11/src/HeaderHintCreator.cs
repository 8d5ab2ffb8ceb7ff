/*
 * Opens a header hint over this widget when it is pressed, and closes it when the component is
 * disabled through DisableHint or destroyed. Only one hint is held at a time.
 */
using UnityEngine;
using Mobile11x11;
using Selravex.UI;

[RequireComponent(typeof(BoxCollider), typeof(UIWidget))]
public class HeaderHintCreator : MonoBehaviour
{
    [SerializeField] string alias;
    HeaderHint hint;
    /// <summary>
    /// Fraction of the widget's size passed as the hint's offset; the default (0.5, 0) turns a 200
    /// by 80 widget into (100, 0).
    /// </summary>
    [SerializeField] private Vector2 pivot = new Vector2(0.5f, 0f);

    public string Alias { get { return alias; } set { alias = value; } }
    public Vector2 Pivot { get { return pivot; } set { pivot = value; } }

    private void OnDestroy()
    {
        Hide();
    }

    private void OnEnable()
    {
        if (enabled)
        {
            // Turns the collider back on, since DisableHint may have switched it off.
            GetComponent<Collider>().enabled = true;
        }
    }

    public void DisableHint(bool withCollider = true)
    {
        Hide();
        if (withCollider)
        {
            GetComponent<Collider>().enabled = false;
        }
        enabled = false;
    }

    private void OnPress(bool isPressed)
    {
        if (isPressed && enabled) Show();
    }

    private void Show()
    {
        // Unity's null check treats a destroyed hint as null, so once a hint has destroyed itself,
        // the next press opens another.
        if (hint == null)
        {
            var widget = GetComponent<UIWidget>();
            var size = Vector2.Scale(widget.localSize, pivot);
            hint = Utils.AddHeaderHint(alias, gameObject, size, false);
        }
    }

    private void Hide()
    {
        if (hint != null)
        {
            hint.Hide();
            hint = null;
        }
    }
}
