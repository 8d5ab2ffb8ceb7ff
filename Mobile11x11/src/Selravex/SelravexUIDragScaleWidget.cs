// The maker's drag-and-zoom behaviour for a large widget such as a map: the scroll wheel zooms,
// dragging moves, and the widget is kept covering the screen.
using UnityEngine;

namespace Selravex
{
    public class SelravexUIDragScaleWidget : MonoBehaviour
    {
        /// <summary>
        /// The widget moved and scaled; this object's own widget when unset.
        /// </summary>
        [System.NonSerialized]
        public UIWidget Target;
        public float MaxScale = 2f;
        public float ScrollStep = 0.1f;

        private float _minScale = 0.1f;

        private UIWidget Widget
        {
            get { return Target != null ? Target : GetComponent<UIWidget>(); }
        }

        public float WidgetScale
        {
            get { return Widget.transform.localScale.x; }
            set
            {
                float scale = Mathf.Clamp(value, _minScale, Mathf.Max(_minScale, MaxScale));
                Widget.transform.localScale = new Vector3(scale, scale, 1f);
                ConstrainToBounds();
            }
        }

        public void OnScroll(float delta)
        {
            WidgetScale = WidgetScale + delta * ScrollStep;
        }

        public void OnDrag(Vector2 delta)
        {
            Widget.transform.localPosition += new Vector3(delta.x, delta.y, 0f);
            ConstrainToBounds();
        }

        /// <summary>
        /// Moves the widget back so that it covers the screen.
        /// </summary>
        public void ConstrainToBounds()
        {
            UIWidget widget = Widget;
            float scale = widget.transform.localScale.x;
            Vector3 pos = widget.transform.localPosition;
            pos.x = Clamp(pos.x, widget.width * scale / 2f, ScreenWidth / 2f);
            pos.y = Clamp(pos.y, widget.height * scale / 2f, ScreenHeight / 2f);
            widget.transform.localPosition = pos;
        }

        /// <summary>
        /// The smallest zoom is the one at which the widget just covers the new screen.
        /// </summary>
        public void OnScreenResize()
        {
            UIWidget widget = Widget;
            if (widget.width > 0 && widget.height > 0)
            {
                _minScale = Mathf.Max(ScreenWidth / (float)widget.width, ScreenHeight / (float)widget.height);
            }
            WidgetScale = WidgetScale;
        }

        private static float Clamp(float pos, float halfSize, float halfScreen)
        {
            float room = Mathf.Max(0f, halfSize - halfScreen);
            return Mathf.Clamp(pos, -room, room);
        }

        private static int ScreenWidth
        {
            get { return SelravexUIRoot.Instance != null ? SelravexUIRoot.Instance.ScreenWidth : Screen.width; }
        }

        private static int ScreenHeight
        {
            get { return SelravexUIRoot.Instance != null ? SelravexUIRoot.Instance.ScreenHeight : Screen.height; }
        }
    }
}
