/*
 * Tints a shirt: the base sprite takes the primary color and one chosen decoration sprite takes
 * the secondary color. Init must run before SetKitView to collect the children named Decoration0,
 * Decoration1 and so on.
 */
using System.Collections.Generic;
using UnityEngine;
using Library11x11;

public class ShirtPrefab : MonoBehaviour
{
    [SerializeField] private List<UISprite> _decorations;
    private UISprite _baseShirt;

	public void Init()
	{
		_decorations = new List<UISprite>();
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform child = transform.FindChild(string.Format("Decoration{0}", i));
			if (child)
			{
				UISprite sprite = child.GetComponent<UISprite>();
				if (sprite)
				{
					_decorations.Add(sprite);
				}
			}
		}

        _baseShirt = GetComponent<UISprite>();
	}

	public void SetKitView(int type, Color primaryColor, Color secondaryColor)
	{
		foreach (UISprite decorate in _decorations)
		{
			decorate.enabled = false;
		}

		// type indexes the collected decorations, so it must be below their count.
		_decorations[type].enabled = true;
		_decorations[type].color = secondaryColor;

        if (_baseShirt)
        {
            _baseShirt.color = primaryColor;
        }
	}
}
