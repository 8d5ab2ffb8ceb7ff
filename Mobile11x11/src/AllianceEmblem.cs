/*
 * Holds one alliance emblem as Unity colors plus a shape type. Init fills every field from a
 * selrizo.AllianceEmblem: each of the three integer colors goes through SelravexUtils.IntToColor,
 * and the type is copied unchanged. The settings screen can change the properties afterwards,
 * before the emblem is saved.
 */
using UnityEngine;
using selrizo;


public class AllianceEmblem
{
    private Color _primaryColor;
    private Color _secondaryColor;
    private Color _backgroundColor;
    private int _type;

    public Color PrimaryColor
    {
        get
        {
            return _primaryColor; 
        }
        set
        {
            _primaryColor = value;
        }
    }
    public Color SecondaryColor
    {
        get
        {
            return _secondaryColor;
        }
        set
        {
            _secondaryColor = value;
        }
    }
    public Color BackgroundColor
    {
        get
        {
            return _backgroundColor;
        }
        set
        {
            _backgroundColor = value;
        }
    }
    public int Type
    {
        get
        {
            return _type;
        }
        set
        {
            _type = value;
        }
    }

    /// <summary>
    /// Overwrites all four fields at once. Until this is called, the properties return the fields'
    /// default values.
    /// </summary>
    public void Init(selrizo.AllianceEmblem emblem)
	{
		_primaryColor = Selravex.SelravexUtils.IntToColor(emblem.first_color);
		_secondaryColor = Selravex.SelravexUtils.IntToColor(emblem.second_color);
		_backgroundColor = Selravex.SelravexUtils.IntToColor(emblem.background_color);
		_type = emblem.type;
	}
}
