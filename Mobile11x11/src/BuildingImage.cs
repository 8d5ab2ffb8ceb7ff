/*
 * Shows a building prefab, chosen by building parameters and level, as a child of this object and
 * tints it with the player's team kit colours. The image comes either from BuildingData, which
 * uses Level when it is not -1 and otherwise the building's own level, or from ShopData, which
 * uses the shop unit's level. Each new image replaces the previous one.
 */
using UnityEngine;
using Mobile11x11;
using Selravex.UI;

public class BuildingImage : MonoBehaviour
{
    public UIWidget Widget;
    protected BuildingScript buildingScript;
    
    protected Mobile11x11.Building _buildingData;
    protected ShopUnit _shopData;
    protected int _level = -1;

    /// <summary>
    /// Builds the prefab path from the images folder and the level's prefab name. It resets the
    /// widget depth to 1 before shifting depths by the building's depth times the global factor,
    /// and sizes the widget to the prefab's reported dimensions.
    /// </summary>
    protected virtual void SetImage(BuildingParm parm, int level)
    {
        DestroyImage();
        buildingScript = Selravex.SelravexUtils.AddChild<BuildingScript>(gameObject, string.Format("{0}{1}.prefab", GlobalVars.BuildingImagesPath, parm[level].Prefab));
        Widget.depth = 1;
        Selravex.SelravexUtils.AdjustDepth(Widget.gameObject, parm.Depth * GlobalVars.BuildingDepthFactor, true);
        Widget.width = buildingScript.Width;
        Widget.height = buildingScript.Height;
        UpdateColors();
    }

    protected virtual void DestroyImage()
    {
        if (buildingScript != null)
        {
            // Unity removes the object at the end of the frame, so the old image can coexist
            // briefly with the new one.
            Destroy(buildingScript.gameObject);
        }
    }

    public virtual int Level
    {
        get { return _level; }
        // Setting Level does not redraw; set it before BuildingData or call UpdateImage.
        set { _level = value; }
    }

    public virtual Mobile11x11.Building BuildingData
    { 
        get { return _buildingData; }
        set {
            _buildingData = value;
            UpdateImage();
        }
    }

    public virtual ShopUnit ShopData
    {
        get { return _shopData; }
        set
        {
            _shopData = value;
            SetImage(_shopData.BuildingParam, _shopData.Level);
        }
    }


    public virtual void UpdateImage()
    {
        SetImage(_buildingData.Parm, _level != -1 ? _level : (int)_buildingData.Level);
    }

    public virtual void UpdateColors()
    {
        // Needs an image to exist, because the colour setters write straight to the building
        // script.
        PrimaryColor = Singleton<Globals>.Instance.State.Team.Kit.PrimaryColor;
        SecondaryColor = Singleton<Globals>.Instance.State.Team.Kit.SecondaryColor;

    }

    public virtual Color PrimaryColor
    {
        set
        {
            buildingScript.PrimaryColor = value;
        }
    }

    public virtual Color SecondaryColor
    {
        set
        {
            buildingScript.SecondaryColor = value;
        }
    }

    public virtual SelravexUITexture BuildingTexture
    {
        get
        {
            return buildingScript.BuildingTexture;
        }
    }
}
