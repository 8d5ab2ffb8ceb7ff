/*
 * A plain holder for a subtitle's data object, width, height and a table data index. None of its
 * setters triggers any layout or side effect.
 */
using UnityEngine;
using System;

public class BaseSubtitle : MonoBehaviour
{
	private object _data;

	protected int _width;
	protected int _height;

	[NonSerializedAttribute]
	public int TableDataIndex;
	
	public BaseSubtitle()
	{	
	}

	public virtual object Data
	{
		get
		{
			return this._data;
		}
		set
		{	
			this._data = value;
		}
	}

	public virtual int Width
	{
		get
		{
			return this._width;
		}
		set
		{
			this._width = value;
		}
	}

	public virtual int Height
	{
		get
		{
			return this._height;
		}
		set
		{
			this._height = value;
		}
	}
}
