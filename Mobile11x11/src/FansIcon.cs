/*
 * Tints the icon's two decoration sprites with a team kit's primary and secondary colours, and
 * exposes the background sprite so callers can size against it.
 */
using Selravex.UI;
using Mobile11x11;
using UnityEngine;

public class FansIcon : MonoBehaviour
{
	[SerializeField]
	private SelravexUISprite _bg;

	[SerializeField]
	private SelravexUISprite decor1;

	[SerializeField]
	private SelravexUISprite decor2;
	
	private KitInfo _kit;

	public KitInfo Kit
	{
		set
		{
			_kit = value;
			decor1.color = _kit.PrimaryColor;
			decor2.color = _kit.SecondaryColor;
		}
	}

	public SelravexUISprite Bg
	{
		get
		{
			return _bg;
		}
	}
}
