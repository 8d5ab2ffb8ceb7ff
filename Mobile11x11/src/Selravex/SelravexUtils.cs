// The maker's helpers for building the UI: prefabs added under a parent by path, NGUI depth and
// sorting adjustments, and colour conversions; also usable as GameObject extensions.
using System.Globalization;
using UnityEngine;

namespace Selravex
{
    public static class SelravexUtils
    {
        /// <summary>
        /// Instantiates the prefab at prefabPath under parent (at the top level when parent is null).
        /// </summary>
        public static GameObject AddChild(this GameObject parent, string prefabPath)
        {
            GameObject go = Object.Instantiate(GlobalLoad.Get<GameObject>(prefabPath)) as GameObject;
            if (parent != null)
            {
                Transform t = go.transform;
                t.parent = parent.transform;
                t.localPosition = Vector3.zero;
                t.localRotation = Quaternion.identity;
                t.localScale = Vector3.one;
                go.layer = parent.layer;
            }
            return go;
        }

        public static T AddChild<T>(this GameObject parent, string prefabPath) where T : Component
        {
            return AddChild(parent, prefabPath).GetComponent<T>();
        }

        public static GameObject Instantiate(string prefabPath)
        {
            return AddChild(null, prefabPath);
        }

        public static T Instantiate<T>(string prefabPath) where T : Component
        {
            return AddChild<T>(null, prefabPath);
        }

        /// <summary>
        /// Adds delta to the depth of every widget under go, and of every panel when setPanels.
        /// </summary>
        public static void AdjustDepth(this GameObject go, int delta = 1, bool setPanels = false)
        {
            foreach (UIWidget widget in go.GetComponentsInChildren<UIWidget>(true))
            {
                widget.depth += delta;
            }
            if (setPanels)
            {
                foreach (UIPanel panel in go.GetComponentsInChildren<UIPanel>(true))
                {
                    panel.depth += delta;
                }
            }
        }

        /// <summary>
        /// Moves go's widgets and panels above everything else under the same root.
        /// </summary>
        public static void BringForward(this GameObject go)
        {
            AdjustDepth(go, NGUITools.CalculateNextDepth(go.transform.root.gameObject), true);
        }

        public static int CalculateNextDepth(this GameObject go)
        {
            return NGUITools.CalculateNextDepth(go);
        }

        /// <summary>
        /// One above the deepest panel of the given sorting order under go's root.
        /// </summary>
        public static int CalculateNextPanelDepth(this GameObject go, int sortingOrder)
        {
            int depth = -1;
            foreach (UIPanel panel in go.transform.root.GetComponentsInChildren<UIPanel>(true))
            {
                if (panel.sortingOrder == sortingOrder)
                {
                    depth = Mathf.Max(depth, panel.depth);
                }
            }
            return depth + 1;
        }

        /// <summary>
        /// Adds delta to the sorting order, and depthDelta to the depth, of every panel under go.
        /// </summary>
        public static void AdjustSortingOrder(this GameObject go, int delta, int depthDelta = 0)
        {
            foreach (UIPanel panel in go.GetComponentsInChildren<UIPanel>(true))
            {
                panel.sortingOrder += delta;
                panel.depth += depthDelta;
            }
        }

        /// <summary>
        /// RGBA packed as 0xRRGGBBAA.
        /// </summary>
        public static int ColorToInt(Color c)
        {
            Color32 c32 = c;
            return (c32.r << 24) | (c32.g << 16) | (c32.b << 8) | c32.a;
        }

        public static Color IntToColor(int value)
        {
            return new Color32((byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)value);
        }

        /// <summary>
        /// "RRGGBB" or "RRGGBBAA", with or without a leading '#'.
        /// </summary>
        public static Color HexToColor(string hex)
        {
            hex = hex.TrimStart('#');
            uint value = uint.Parse(hex, NumberStyles.HexNumber);
            if (hex.Length <= 6)
            {
                value = (value << 8) | 0xFF;
            }
            return IntToColor((int)value);
        }
    }
}
