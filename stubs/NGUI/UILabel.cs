// Stand-in for NGUI's UILabel (outside code that can't be had): a widget that keeps its text and font
// settings and reports the size of its text with NGUIText's per-character metric. Nothing is drawn.
using UnityEngine;

public class UILabel : UIWidget
{
	public enum Effect
	{
		None,
		Shadow,
	}

	public enum Overflow
	{
		ShrinkContent,
		ClampContent,
		ResizeFreely,
		ResizeHeight,
	}

	[SerializeField] protected string mText = string.Empty;
	[SerializeField] protected int mFontSize = 16;
	[SerializeField] protected Overflow mOverflow = Overflow.ShrinkContent;
	[SerializeField] protected Font mTrueTypeFont;

	public FontStyle fontStyle = FontStyle.Normal;
	public NGUIText.Alignment alignment = NGUIText.Alignment.Automatic;
	public Effect effectStyle = Effect.None;
	public Color effectColor = Color.black;
	public Vector2 effectDistance = Vector2.one;
	public int spacingX;
	public int spacingY;

	[System.NonSerialized] string mProcessedText = string.Empty;
	[System.NonSerialized] Vector2 mPrintedSize;
	[System.NonSerialized] float mScale = 1f;
	[System.NonSerialized] bool mProcessing;

	public virtual string text
	{
		get { return mText; }
		set
		{
			value = value ?? string.Empty;
			if (mText == value) return;
			mText = value;
			ProcessLabel();
		}
	}

	public int fontSize
	{
		get { return mFontSize; }
		set
		{
			mFontSize = Mathf.Max(value, 0);
			ProcessLabel();
		}
	}

	public Overflow overflowMethod
	{
		get { return mOverflow; }
		set
		{
			mOverflow = value;
			ProcessLabel();
		}
	}

	public Font trueTypeFont
	{
		get { return mTrueTypeFont; }
		set { mTrueTypeFont = value; }
	}

	/// <summary>The font, whatever its kind.</summary>
	public Object ambigiousFont { get { return mTrueTypeFont; } }

	/// <summary>The text as laid out: wrapped to the width, cut to the height where the overflow says so.</summary>
	public string processedText
	{
		get
		{
			ProcessLabel();
			return mProcessedText;
		}
	}

	/// <summary>Size of the laid-out text.</summary>
	public Vector2 printedSize
	{
		get
		{
			ProcessLabel();
			return mPrintedSize;
		}
	}

	/// <summary>Loads this label's settings into NGUIText for measuring.</summary>
	public void UpdateNGUIText()
	{
		NGUIText.fontSize = mFontSize;
		NGUIText.fontScale = mScale;
		NGUIText.finalSpacingX = spacingX;
		NGUIText.finalSpacingY = spacingY;
		NGUIText.useSymbols = false;
		NGUIText.regionWidth = mOverflow == Overflow.ResizeFreely ? 1000000f : mWidth;
		NGUIText.regionHeight = mOverflow == Overflow.ResizeFreely || mOverflow == Overflow.ResizeHeight ? 1000000f : mHeight;
	}

	/// <summary>Lays the text out again and resizes the label where the overflow lets it follow its text.</summary>
	protected void ProcessLabel()
	{
		if (mProcessing) return;
		mProcessing = true;
		try
		{
			mScale = 1f;
			UpdateNGUIText();
			bool fits = NGUIText.WrapText(mText, out mProcessedText);
			if (mOverflow == Overflow.ShrinkContent && !fits)
			{
				// Smaller fonts until the text fits the height.
				for (int size = mFontSize - 1; size > 0 && !fits; size--)
				{
					mScale = (float)size / mFontSize;
					UpdateNGUIText();
					fits = NGUIText.WrapText(mText, out mProcessedText);
				}
			}
			mPrintedSize = NGUIText.CalculatePrintedSize(mProcessedText);
			if (mOverflow == Overflow.ResizeFreely)
				SetDimensions(Mathf.CeilToInt(mPrintedSize.x), Mathf.CeilToInt(mPrintedSize.y));
			else if (mOverflow == Overflow.ResizeHeight)
				SetDimensions(mWidth, Mathf.CeilToInt(mPrintedSize.y));
		}
		finally
		{
			mProcessing = false;
		}
	}

	public override void MarkAsChanged()
	{
		base.MarkAsChanged();
		ProcessLabel();
	}

	/// <summary>Sizes the label to its text on one line per paragraph.</summary>
	public void AssumeNaturalSize()
	{
		UpdateNGUIText();
		NGUIText.regionWidth = NGUIText.regionHeight = 1000000f;
		NGUIText.fontScale = 1f;
		Vector2 size = NGUIText.CalculatePrintedSize(mText);
		SetDimensions(Mathf.CeilToInt(size.x), Mathf.CeilToInt(size.y));
	}

	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		ProcessLabel();
	}
}
