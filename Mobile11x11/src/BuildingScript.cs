/*
 * Exposes a building view's texture, icon and widget size, and tints every sprite under its
 * primary and secondary color objects.
 */
using UnityEngine;
using Selravex.UI;

public class BuildingScript : MonoBehaviour
{
	[SerializeField] private SelravexUITexture texture;
	public GameObject PrimaryColorObject;
	public GameObject SecondaryColorObject;
	public Mesh Collider;
	[SerializeField] private SelravexUISprite icon;
	private UIWidget widget;

    /// <summary>
    /// Width and Height read this widget, so they are only usable after Awake has run.
    /// </summary>
    void Awake()
    {
        widget = GetComponent<UIWidget>();
    }
    
    public SelravexUITexture BuildingTexture
    {
    	get { return texture; }
    }
    
    public SelravexUISprite BuildingIcon
    {
        get { return icon; }
    }
    
    public int Width
    {
        get { return widget.width; }
    }
    
    public int Height
    {
        get { return widget.height; }
    }
    
    public Color PrimaryColor
    {
    	set { SetColor(PrimaryColorObject, value); }
    }
    
    public Color SecondaryColor
    {
    	set { SetColor(SecondaryColorObject, value); }
    }
    
    /// <summary>
    /// Converts to HSV and raises brightness to at least 0.2 so a very dark color stays visible,
    /// e.g. pure black becomes (0.2, 0.2, 0.2); hue and saturation are kept, and a null target does
    /// nothing.
    /// </summary>
    private void SetColor(GameObject go, Color color)
    {
        float hue, saturation, brightness;
        Color.RGBToHSV(color, out hue, out saturation, out brightness);
		
        brightness = Mathf.Clamp(brightness, 0.2f, 1f);
        color = Color.HSVToRGB(hue, saturation, brightness);
        
		if(go != null)
		{
            foreach(SelravexUISprite sprite in go.GetComponentsInChildren<SelravexUISprite>())
            {
                sprite.color = color;
            }
		}
    }
}
