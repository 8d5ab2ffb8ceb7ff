/*
 * Frames a building picture inside the background sprite Bg, whose size comes from ImageType. The
 * public SetBuildingImage overloads create a BuildingImage under Bg, fill it from a Building (with
 * an optional level) or a shop unit, and pass it to the private overload. That overload destroys
 * any earlier image and scales the new one uniformly to fit inside Bg less a 10-unit border on
 * every side. ImageType should be set before an image is added, because the fit reads Bg's size at
 * that moment.
 */
using UnityEngine;
using Mobile11x11;

public class BuildingImageBox : MonoBehaviour 
{
    public enum Type
    {
        Big,
        Small
    };

    public UISprite Bg;
    private BuildingImage bImg; // building image

    private const int border = 10;

    Type _type;

    public Type ImageType
    {
        set
        {
            _type = value;

            switch (_type)
            {
                case Type.Big:
                    Bg.width = 634;
                    Bg.height = 458;
                    break;
                case Type.Small:
                    Bg.width = 264;
                    Bg.height = 264;
                    break;
            }
        }
    }

    private void SetBuildingImage(BuildingImage image)
    {
        if (bImg)
        {
            Destroy(bImg.gameObject);
        }
        bImg = image;

        float bgAspect = (float)(Bg.width - border * 2) / (Bg.height - border * 2);
        float scale;

        // The image is fitted by whichever side limits it. For Big the inner area is 614x438
        // (aspect about 1.40), so a 300x150 image (aspect 2) is width-limited and gets scale
        // 614/300, about 2.05.
        if (image.Widget.aspectRatio > bgAspect)
        {
            scale = (float)(Bg.width - border * 2) / image.Widget.width;
        }
        else
        {
            scale = (float)(Bg.height - border * 2) / image.Widget.height;
        }

        image.transform.localScale = new Vector3(scale, scale, 1);
        // The image is centred horizontally, and it is pushed down by half of Bg plus half of its
        // own scaled height; the half-height is an integer division before scaling.
        image.transform.localPosition = new Vector3((Bg.width / 2), -(Bg.height / 2) - (image.Widget.height / 2 * scale));
    }

    public void SetBuildingImage(Building building, int level = -1)
    {
        BuildingImage image = Utils.AddBuildingImage(Bg.gameObject);
        image.Level = level;
        image.BuildingData = building;
        SetBuildingImage(image);
    }

    public void SetBuildingImage(ShopUnit shopData)
    {
        BuildingImage image = Utils.AddBuildingImage(Bg.gameObject);
        image.ShopData = shopData;
        SetBuildingImage(image);
    }

    public BuildingImage BuildingImg
    {
        get { return bImg; }
    }
}
