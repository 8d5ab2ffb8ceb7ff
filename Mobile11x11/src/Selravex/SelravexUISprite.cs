// The maker's sprite over NGUI's UISprite: can be shown in grayscale and keep its collider sized
// to itself.
using UnityEngine;

namespace Selravex.UI
{
    public class SelravexUISprite : UISprite
    {
        public bool autoResizeBoxCollider;

        private bool _grayscale;
        private Color _colorBeforeGrayscale;

        /// <summary>
        /// Shows the sprite in gray tones of its colour, or back in its colour.
        /// </summary>
        public void SetGrayscale(bool grayscale)
        {
            if (grayscale == _grayscale)
            {
                return;
            }
            _grayscale = grayscale;
            if (grayscale)
            {
                _colorBeforeGrayscale = color;
                float gray = color.r * 0.299f + color.g * 0.587f + color.b * 0.114f;
                color = new Color(gray, gray, gray, color.a);
            }
            else
            {
                color = _colorBeforeGrayscale;
            }
        }

        /// <summary>
        /// Sizes the sprite's box collider to the sprite.
        /// </summary>
        public void ResizeCollider()
        {
            NGUITools.UpdateWidgetCollider(gameObject);
        }

        public override void SetDimensions(int w, int h)
        {
            base.SetDimensions(w, h);
            if (autoResizeBoxCollider)
            {
                ResizeCollider();
            }
        }
    }
}
