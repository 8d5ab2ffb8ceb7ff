// Stand-in for NGUI's UIProgressBar, UISlider, UIScrollBar and UIInput (outside code that can't be
// had): bars keep a value from 0 to 1 and show it on their foreground widget; inputs keep their text.
// Both run their onChange lists when the value changes.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
	/// <summary>The bar whose onChange is running.</summary>
	public static UIProgressBar current;

	public List<EventDelegate> onChange = new List<EventDelegate>();
	public Transform thumb;

	[SerializeField] protected UIWidget mBG;
	[SerializeField] protected UIWidget mFG;
	[SerializeField] protected float mValue = 1f;

	[System.NonSerialized] Transform mTrans;

	public Transform cachedTransform { get { if (mTrans == null) mTrans = transform; return mTrans; } }

	public UIWidget foregroundWidget
	{
		get { return mFG; }
		set
		{
			mFG = value;
			ForceUpdate();
		}
	}

	public UIWidget backgroundWidget
	{
		get { return mBG; }
		set { mBG = value; }
	}

	public float value
	{
		get { return mValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (mValue == v) return;
			mValue = v;
			ForceUpdate();
			if (current != null) return;
			current = this;
			try
			{
				EventDelegate.Execute(onChange);
			}
			finally
			{
				current = null;
			}
		}
	}

	protected void Start()
	{
		OnStart();
		ForceUpdate();
	}

	protected virtual void OnStart() { }

	/// <summary>Shows the value, filling from left to right: a filled sprite's fill amount, else the part of the
	/// foreground that is drawn; the thumb sits at the end of the fill.</summary>
	public virtual void ForceUpdate()
	{
		UIBasicSprite sprite = mFG as UIBasicSprite;
		if (sprite != null)
		{
			if (sprite.type == UIBasicSprite.Type.Filled)
			{
				sprite.fillDirection = UIBasicSprite.FillDirection.Horizontal;
				sprite.invert = false;
				sprite.fillAmount = mValue;
			}
			else sprite.drawRegion = new Vector4(0f, 0f, mValue, 1f);
		}

		UIWidget w = mFG != null ? mFG : mBG;
		if (thumb != null && w != null)
		{
			Vector3[] sides = w.GetSides(null);
			thumb.position = Vector3.Lerp(sides[0], sides[2], mValue);
		}
	}
}

public class UISlider : UIProgressBar
{
}

public class UIScrollBar : UISlider
{
	[SerializeField] protected float mSize = 1f;

	/// <summary>The share of the content that shows, 0 to 1.</summary>
	public float barSize
	{
		get { return mSize; }
		set
		{
			mSize = Mathf.Clamp01(value);
			ForceUpdate();
		}
	}
}

public class UIInput : MonoBehaviour
{
	/// <summary>The input whose onChange or onSubmit is running.</summary>
	public static UIInput current;

	/// <summary>Longest text kept; 0 for no limit.</summary>
	public int characterLimit;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	public List<EventDelegate> onSubmit = new List<EventDelegate>();

	[SerializeField] protected string mValue = string.Empty;
	[System.NonSerialized] bool mSelected;

	public string value
	{
		get { return mValue; }
		set
		{
			value = value ?? string.Empty;
			if (characterLimit > 0 && value.Length > characterLimit) value = value.Substring(0, characterLimit);
			if (mValue == value) return;
			mValue = value;
			Run(onChange);
		}
	}

	/// <summary>Whether the input has the keyboard focus.</summary>
	public bool isSelected
	{
		get { return mSelected; }
		set { mSelected = value; }
	}

	public void RemoveFocus() { mSelected = false; }

	/// <summary>Enter pressed: runs onSubmit.</summary>
	public void Submit() { Run(onSubmit); }

	void Run(List<EventDelegate> list)
	{
		UIInput before = current;
		current = this;
		try
		{
			EventDelegate.Execute(list);
		}
		finally
		{
			current = before;
		}
	}
}
