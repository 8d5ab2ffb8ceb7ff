/*
 * Sets a subtitle label from a localization alias, optionally with format arguments, and keeps the
 * label as wide as the subtitle.
 */
using UnityEngine;
using Selravex.UI;

public class TextSubtitle : BaseSubtitle {

	[SerializeField]
	private SelravexUILabel _label;

	public override object Data
	{
		get
		{
			return base.Data;
		}
		
		set
		{
			base.Data = value;

			if(value is string)
			{
				_label.Alias = value.ToString();
			}
			else if (value is string[])
			{
				string[] strArr = value as string[];
				
				_label.Alias = strArr[0];
				
				object[] attributes = new object[strArr.Length - 1];
				
				for (int i = 0; i < attributes.Length; i++)
				{
					attributes[i] = strArr[i+1];
				}
				
				_label.Format(attributes);
			}
		}
	}
	
	public override int Width {
		get {
			return base.Width;
		}
		set {
			base.Width = value;
			
			_label.width = value;
		}
	}

}
