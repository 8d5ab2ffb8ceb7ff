// Stand-in for NGUI's UIBasicSprite, UISprite, UITexture, UIAtlas and UISpriteData (outside code that
// can't be had): sprites keep their sprite name, atlas, texture and fill settings. Nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public abstract class UIBasicSprite : UIWidget
{
	public enum Type
	{
		Simple,
		Sliced,
		Tiled,
		Filled,
	}

	public enum FillDirection
	{
		Horizontal,
		Vertical,
	}

	public enum AdvancedType
	{
		Invisible,
		Sliced,
	}

	public enum Flip
	{
		Nothing,
		Horizontally,
	}

	public Type type = Type.Simple;
	public FillDirection fillDirection = FillDirection.Horizontal;
	public float fillAmount = 1f;
	public bool invert;
	public Flip flip = Flip.Nothing;
	public AdvancedType centerType = AdvancedType.Sliced;
	public AdvancedType leftType = AdvancedType.Sliced;
	public AdvancedType rightType = AdvancedType.Sliced;
	public AdvancedType bottomType = AdvancedType.Sliced;
	public AdvancedType topType = AdvancedType.Sliced;

	/// <summary>The part of the rectangle that is shown, as fractions: x and y the start, z and w the end.</summary>
	public Vector4 drawRegion = new Vector4(0f, 0f, 1f, 1f);

	[SerializeField] protected Vector4 mBorder = Vector4.zero;

	/// <summary>Left, bottom, right and top border widths of a sliced image.</summary>
	public virtual Vector4 border
	{
		get { return mBorder; }
		set { mBorder = value; }
	}

	public abstract Texture mainTexture { get; set; }

	/// <summary>Size of one texture pixel in widget units.</summary>
	public float pixelSize { get { return 1f; } }

	[SerializeField] protected Shader mShader;

	public virtual Shader shader
	{
		get { return mShader; }
		set { mShader = value; }
	}
}

/// <summary>Where one sprite sits in its atlas's texture, in pixels.</summary>
[System.Serializable]
public class UISpriteData
{
	public string name = "Sprite";
	public int x;
	public int y;
	public int width;
	public int height;
	public int borderLeft;
	public int borderRight;
	public int borderTop;
	public int borderBottom;
}

public class UIAtlas : MonoBehaviour
{
	[SerializeField] List<UISpriteData> mSprites = new List<UISpriteData>();

	public Texture texture;

	public List<UISpriteData> spriteList
	{
		get { return mSprites; }
		set { mSprites = value ?? new List<UISpriteData>(); }
	}

	/// <summary>The sprite of this name, or null when the atlas holds none.</summary>
	public UISpriteData GetSprite(string name)
	{
		if (string.IsNullOrEmpty(name)) return null;
		foreach (UISpriteData s in mSprites)
			if (s != null && s.name == name) return s;
		return null;
	}
}

public class UISprite : UIBasicSprite
{
	[SerializeField] UIAtlas mAtlas;
	[SerializeField] string mSpriteName;

	public UIAtlas atlas
	{
		get { return mAtlas; }
		set { mAtlas = value; }
	}

	public string spriteName
	{
		get { return mSpriteName; }
		set { mSpriteName = value; }
	}

	public UISpriteData GetAtlasSprite()
	{
		return mAtlas != null ? mAtlas.GetSprite(mSpriteName) : null;
	}

	public override Texture mainTexture
	{
		get { return mAtlas != null ? mAtlas.texture : null; }
		set { if (mAtlas != null) mAtlas.texture = value; }
	}

	public override Vector4 border
	{
		get
		{
			UISpriteData sd = GetAtlasSprite();
			return sd != null ? new Vector4(sd.borderLeft, sd.borderBottom, sd.borderRight, sd.borderTop) : mBorder;
		}
		set { mBorder = value; }
	}

	/// <summary>Takes the sprite's own size from the atlas.</summary>
	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		UISpriteData sd = GetAtlasSprite();
		if (sd != null && type != Type.Sliced && type != Type.Tiled) SetDimensions(sd.width, sd.height);
	}
}

public class UITexture : UIBasicSprite
{
	[SerializeField] Texture mTexture;
	[SerializeField] Material mMat;

	public Rect uvRect = new Rect(0f, 0f, 1f, 1f);

	public override Texture mainTexture
	{
		get { return mTexture != null ? mTexture : (mMat != null ? mMat.mainTexture : null); }
		set { mTexture = value; }
	}

	public Material material
	{
		get { return mMat; }
		set { mMat = value; }
	}

	/// <summary>Takes the texture's own size.</summary>
	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		Texture tex = mainTexture;
		if (tex != null && type != Type.Sliced && type != Type.Tiled) SetDimensions(tex.width, tex.height);
	}
}
