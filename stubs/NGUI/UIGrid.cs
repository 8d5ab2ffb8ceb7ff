// Stand-in for NGUI's UIGrid, UITable and UISpriteAnimation (outside code that can't be had): grids
// place their children in cells of a fixed size, tables in rows and columns sized by the children's
// widgets, both on Reposition; a sprite animation steps through its atlas's sprites over time.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement
	{
		Horizontal,
		Vertical,
	}

	public delegate void OnReposition();

	public Arrangement arrangement = Arrangement.Horizontal;
	/// <summary>Cells in a line before the next line starts; 0 for one line.</summary>
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool animateSmoothly;
	public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;
	[System.NonSerialized] public OnReposition onReposition;

	[System.NonSerialized] bool mReposition;

	/// <summary>Lays the children out on the next update.</summary>
	public bool repositionNow { set { if (value) { mReposition = true; enabled = true; } } }

	void Start() { Reposition(); }

	void Update()
	{
		if (mReposition) Reposition();
	}

	/// <summary>The active children, in their order under the grid.</summary>
	public List<Transform> GetChildList()
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform t = transform.GetChild(i);
			if (t.gameObject.activeSelf) list.Add(t);
		}
		return list;
	}

	public Transform GetChild(int index)
	{
		List<Transform> list = GetChildList();
		return index >= 0 && index < list.Count ? list[index] : null;
	}

	public int GetIndex(Transform trans) { return GetChildList().IndexOf(trans); }

	public void AddChild(Transform trans)
	{
		if (trans == null) return;
		trans.parent = transform;
		Reposition();
	}

	public bool RemoveChild(Transform t)
	{
		if (t == null || t.parent != transform) return false;
		t.parent = null;
		Reposition();
		return true;
	}

	/// <summary>Puts the n-th child in the n-th cell, lines filled first, all shifted so the pivot point of the cells sits on the grid.</summary>
	public void Reposition()
	{
		mReposition = false;
		List<Transform> list = GetChildList();
		Vector3[] pos = new Vector3[list.Count];
		int x = 0, y = 0, maxX = 0, maxY = 0;
		for (int i = 0; i < list.Count; i++)
		{
			pos[i] = new Vector3(cellWidth * x, -cellHeight * y, list[i].localPosition.z);
			maxX = Mathf.Max(maxX, x);
			maxY = Mathf.Max(maxY, y);
			if (arrangement == Arrangement.Horizontal)
			{
				if (++x >= maxPerLine && maxPerLine > 0)
				{
					x = 0;
					++y;
				}
			}
			else if (++y >= maxPerLine && maxPerLine > 0)
			{
				y = 0;
				++x;
			}
		}

		Vector2 po = NGUIMath.GetPivotOffset(pivot);
		float fx = Mathf.Lerp(0f, maxX * cellWidth, po.x);
		float fy = Mathf.Lerp(-maxY * cellHeight, 0f, po.y);
		for (int i = 0; i < list.Count; i++)
		{
			Vector3 p = new Vector3(pos[i].x - fx, pos[i].y - fy, pos[i].z);
			if (animateSmoothly) SpringPosition.Begin(list[i].gameObject, p, 15f);
			else list[i].localPosition = p;
		}
		if (onReposition != null) onReposition();
	}
}

public class UITable : MonoBehaviour
{
	public delegate void OnReposition();

	/// <summary>Cells in a row before the next row starts; 0 for one row.</summary>
	public int columns;
	/// <summary>Space on each side of a cell.</summary>
	public Vector2 padding = Vector2.zero;
	public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;
	[System.NonSerialized] public OnReposition onReposition;

	void Start() { Reposition(); }

	/// <summary>The active children, sorted by name.</summary>
	public List<Transform> GetChildList()
	{
		List<Transform> list = new List<Transform>();
		for (int i = 0; i < transform.childCount; i++)
		{
			Transform t = transform.GetChild(i);
			if (t.gameObject.activeSelf) list.Add(t);
		}
		return list.OrderBy(t => t.name, System.StringComparer.Ordinal).ToList();
	}

	/// <summary>Lays the children out from the top left, row by row: a column is as wide as its widest child, a row
	/// as high as its highest, each cell padded; then all are shifted so the table's pivot point sits on the table.</summary>
	public void Reposition()
	{
		List<Transform> list = GetChildList();
		int n = list.Count;
		int cols = columns > 0 ? Mathf.Min(columns, Mathf.Max(n, 1)) : Mathf.Max(n, 1);
		int rows = (n + cols - 1) / cols;
		Bounds[] bounds = new Bounds[n];
		float[] colW = new float[cols];
		float[] rowH = new float[Mathf.Max(rows, 1)];
		for (int i = 0; i < n; i++)
		{
			Bounds b = NGUIMath.CalculateRelativeWidgetBounds(list[i]);
			Vector3 s = list[i].localScale;
			b = new Bounds(new Vector3(b.center.x * s.x, b.center.y * s.y, 0f), new Vector3(b.size.x * Mathf.Abs(s.x), b.size.y * Mathf.Abs(s.y), 0f));
			bounds[i] = b;
			colW[i % cols] = Mathf.Max(colW[i % cols], b.size.x);
			rowH[i / cols] = Mathf.Max(rowH[i / cols], b.size.y);
		}

		float totalW = 0f, totalH = 0f;
		foreach (float w in colW) totalW += w + padding.x * 2f;
		foreach (float h in rowH) totalH += h + padding.y * 2f;
		Vector2 po = NGUIMath.GetPivotOffset(pivot);
		float fx = Mathf.Lerp(0f, totalW, po.x);
		float fy = Mathf.Lerp(-totalH, 0f, po.y);

		float y = 0f;
		for (int r = 0; r < rows; r++)
		{
			float x = 0f;
			for (int c = 0; c < cols && r * cols + c < n; c++)
			{
				int i = r * cols + c;
				Transform t = list[i];
				t.localPosition = new Vector3(x + padding.x - bounds[i].min.x - fx, y - padding.y - bounds[i].max.y - fy, t.localPosition.z);
				x += colW[c] + padding.x * 2f;
			}
			y -= rowH[r] + padding.y * 2f;
		}
		if (onReposition != null) onReposition();
	}
}

public class UISpriteAnimation : MonoBehaviour
{
	[SerializeField] protected int mFPS = 30;
	[SerializeField] protected string mPrefix = string.Empty;
	[SerializeField] protected bool mLoop = true;

	[System.NonSerialized] protected UISprite mSprite;
	[System.NonSerialized] protected float mDelta;
	[System.NonSerialized] protected int mIndex;
	[System.NonSerialized] protected bool mActive = true;
	[System.NonSerialized] protected List<string> mSpriteNames = new List<string>();

	public int frames { get { return mSpriteNames.Count; } }

	public int framesPerSecond
	{
		get { return mFPS; }
		set { mFPS = value; }
	}

	public string namePrefix
	{
		get { return mPrefix; }
		set
		{
			if (mPrefix == value) return;
			mPrefix = value;
			RebuildSpriteList();
		}
	}

	public bool loop
	{
		get { return mLoop; }
		set { mLoop = value; }
	}

	protected virtual void Start() { RebuildSpriteList(); }

	/// <summary>Shows the next sprite each 1/framesPerSecond seconds; without loop it stops after the last.</summary>
	protected virtual void Update()
	{
		if (!mActive || mSpriteNames.Count < 2 || mFPS <= 0) return;
		mDelta += Time.deltaTime;
		float rate = 1f / mFPS;
		while (mActive && mDelta >= rate)
		{
			mDelta -= rate;
			if (++mIndex >= mSpriteNames.Count)
			{
				mIndex = 0;
				mActive = mLoop;
			}
			if (mActive && mSprite != null) mSprite.spriteName = mSpriteNames[mIndex];
		}
	}

	/// <summary>The atlas's sprites whose names start with the prefix, in name order.</summary>
	public void RebuildSpriteList()
	{
		if (mSprite == null) mSprite = GetComponent<UISprite>();
		mSpriteNames.Clear();
		if (mSprite == null || mSprite.atlas == null) return;
		foreach (UISpriteData sd in mSprite.atlas.spriteList)
			if (sd != null && (string.IsNullOrEmpty(mPrefix) || sd.name.StartsWith(mPrefix))) mSpriteNames.Add(sd.name);
		mSpriteNames.Sort(System.StringComparer.Ordinal);
	}

	public void Play() { mActive = true; }

	public void ResetToBeginning()
	{
		mActive = true;
		mIndex = 0;
		mDelta = 0f;
		if (mSprite != null && mSpriteNames.Count > 0) mSprite.spriteName = mSpriteNames[0];
	}
}
