/*
 * Wraps a shirt's three colours and its type number. It converts them to and from the network
 * shirt message. It also picks a black or white shirt number so the number contrasts with the
 * shirt. Regular and VIP shirt types each have their own per-type weight tables, used when scoring
 * the primary and secondary colours.
 */
using System;
using UnityEngine;

namespace Mobile11x11
{
	public class KitInfo 
	{
		private Color _primaryColor;
		private Color _secondaryColor;
		private Color _thirdColor;
		private int _type;

		public KitInfo()
		{
			
		}

		/// <summary>
		/// Indexed directly by _type for non-VIP shirts, so every regular type needs an entry in
		/// all three tables.
		/// </summary>
		static readonly float[] primaryColorWeight = new float[]{1f, 0, 0, 1, 0, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1};
		static readonly float[] secondaryColorWeight = new float[]{0, 1, 1, 1, 1, 0, 0, 1, 0, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1};
		static readonly float[] blackColorWeight = new float[]{1f, 1f, 1f, 0.7f, 1, 1, 1, 0.7f, 1, 0.7f, 0.7f, 1, 1, 1, 1, 1, 1, 1, 1};

		/// <summary>
		/// Indexed by _type minus GlobalVars.FirstVipShirtID.
		/// </summary>
		static readonly float[] vipPrimaryColorWeight = new float[]{1f, 1f, 1f, 1f, 1f, 1f};
		static readonly float[] vipSecondaryColorWeight = new float[]{1f, 1f, 1f, 1f, 1f, 1f};
		static readonly float[] vipBlackColorWeight = new float[]{1f, 1f, 1f, 1f, 1f, 1f};

		/// <summary>
		/// Mirror of GetRequestShirt. It converts the integer colours from the message into Unity
		/// colours.
		/// </summary>
		public void Init(selrizo.Tshirt info)
		{
			_primaryColor = Selravex.SelravexUtils.IntToColor(info.primary_color);
			_secondaryColor = Selravex.SelravexUtils.IntToColor(info.secondary_color);
			_thirdColor = Selravex.SelravexUtils.IntToColor(info.ternary_color);
			_type = info.type;
		}

		public Color PrimaryColor
		{
			get { return _primaryColor; }

			set { _primaryColor = value; }
		}

		public Color SecondaryColor
		{
			get { return _secondaryColor; }

			set { _secondaryColor = value; }
		}

		public Color ThirdColor
		{
			get { return _thirdColor; }

			set { _thirdColor = value; }
		}

		public int Type
		{
			get { return _type; }

			set { _type = value; }
		}

		/// <summary>
		/// Each colour scores a white weight (its grayscale times the type weight) and a black
		/// weight (one minus grayscale, times the type weight and the black factor). White is
		/// returned only when the larger black score beats the larger white score. Example: primary
		/// grayscale 0.2 with weights 1 and 1, secondary weight 0, gives white max 0.2 and black
		/// max 0.8, so the number is white. Ties give black.
		/// </summary>
		public Color GetShirtNumberColor() 
		{
			float whiteWeight;
			float blackWeight;
			float whiteWeight1;
			float blackWeight1;
			if(_type >= GlobalVars.FirstVipShirtID)
			{
				int id = _type - GlobalVars.FirstVipShirtID; 
				whiteWeight = PrimaryColor.grayscale * vipPrimaryColorWeight[id];
				whiteWeight1 = SecondaryColor.grayscale * vipSecondaryColorWeight[id];
				blackWeight = (1f-PrimaryColor.grayscale) * vipPrimaryColorWeight[id] * vipBlackColorWeight[id];
				blackWeight1 = (1f - SecondaryColor.grayscale) * vipSecondaryColorWeight[id] * vipBlackColorWeight[id];
			}
			else
			{
				whiteWeight = PrimaryColor.grayscale * primaryColorWeight[_type];
				whiteWeight1 = SecondaryColor.grayscale * secondaryColorWeight[_type];
				blackWeight = (1f-PrimaryColor.grayscale) * primaryColorWeight[_type] * blackColorWeight[_type];
				blackWeight1 = (1f - SecondaryColor.grayscale) * secondaryColorWeight[_type] * blackColorWeight[_type];
			}

			if(Mathf.Max(whiteWeight, whiteWeight1) < Mathf.Max(blackWeight, blackWeight1))
				return Color.white;
			return Color.black;
		}

		/// <summary>
		/// Always the opposite of the number colour, so the outline contrasts with the number.
		/// </summary>
		public Color GetShirtOutlineColor() 
		{
			return(GetShirtNumberColor() == Color.white ? Color.black : Color.white);
		}

		public selrizo.Tshirt GetRequestShirt()
		{
			return new selrizo.Tshirt()
			{
				primary_color = Selravex.SelravexUtils.ColorToInt(PrimaryColor),
				secondary_color = Selravex.SelravexUtils.ColorToInt(SecondaryColor),
				ternary_color = Selravex.SelravexUtils.ColorToInt(ThirdColor),
				type = Type
			};
		}
	}
}
