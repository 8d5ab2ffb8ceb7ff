/*
 * A cell that draws a small shirt: a body sprite, up to two decor layers, a number label and a
 * substitution marker. Setting Data refreshes the number and colors, clears the marker and
 * re-aligns the cell. For player data, colors come from the player's own kit, the opponent kit, a
 * team's kit or one side of a championship pod. For replay data they come from the guest kit. When
 * the shirt is marked out of the row, it is drawn grey and dimmed.
 */
using UnityEngine;

using Selravex.Utils;
using Selravex.UI;
using Mobile11x11;
using Library11x11;
using selrizo;

public class ShirtCell : BaseCell
{
	public class ShirtColors
	{
		public Color NumColor;
		public Color NumOverlayColor;
		public Color PrimaryColor;
		public Color SecondaryColor;
		public Color ThirdColor;

		public ShirtColors(Color num, Color numOverlay, Color primary, Color secondary, Color third)
		{
			NumColor = num;
			NumOverlayColor = numOverlay;
			PrimaryColor = primary;
			SecondaryColor = secondary;
			ThirdColor = third;
		}
	}

	public SelravexUILabel Num;
	public SelravexUISprite Shirt;
	public SelravexUISprite Decor;
	public SelravexUISprite Decor2;
	public SelravexUISprite SubstBkg;
	public SelravexUISprite SubstArrow;

	public enum eSubstType
	{
		NONE,
		IN,
		OUT
	}

	public enum eDataType
	{
		PLAYER,
		REPLAY
	}

	private Transform ArrowTrans;

	private eSubstType _substType;
	private eDataType _dataType;

	private bool _shirtInRow = true;

	#region Unity

	private void Awake()
	{
		if (SubstArrow != null)
		{
			// ArrowTrans is cached only when an arrow sprite exists. SubstType IN or OUT relies on
			// it.
			ArrowTrans = SubstArrow.transform;
		}
	}

	void Start()
	{
		// Subscribes through the base cell to number changes. OnEvent below refreshes the label
		// when the changed player is this cell's data.
		UpdateOnEvent(InGameEvent.PLAYER_NUMBER_CHANGED);
	}
	
	#endregion
	
	public override object Data
	{
		set
		{
			base.Data = value;
			UpdateNumber();
			// A bool Param selects home (true) or away (false) colors. Any other Param counts as
			// home.
			SetColors(Param is bool ? (bool)Param : true);
			SubstType = eSubstType.NONE;
			UpdateAlign();
		}
	}

	protected override void UpdateWidth()
	{
		UpdateAlign();
	}
	
	public eSubstType SubstType
	{
		get { return _substType; }
		set 
		{ 
			switch (value) 
			{ 
			case eSubstType.NONE: 
				SubstBkg.gameObject.SetActive(false);
				SubstArrow.gameObject.SetActive(false);
				break;
			case eSubstType.IN:
				// Setting IN while the state is OUT, or OUT while it is IN, cancels to NONE. The
				// recursive call stores NONE and returns, so the outer assignment is skipped. For
				// example, a player marked OUT then marked IN ends up with no marker.
				if (_substType == eSubstType.OUT)
				{
					SubstType = eSubstType.NONE;
					return;
				}
				SubstBkg.gameObject.SetActive(true);
				SubstArrow.gameObject.SetActive(true);
				// The IN arrow keeps its default rotation, while OUT turns it 180 degrees and uses
				// a different tint.
				ArrowTrans.localEulerAngles = Vector3.zero;
				SubstArrow.color = new Color32(132, 255, 0, 255);
				break;
			case eSubstType.OUT:
				if (_substType == eSubstType.IN)
				{
					SubstType = eSubstType.NONE;
					return;
				}
				SubstBkg.gameObject.SetActive(true);
				SubstArrow.gameObject.SetActive(true);
				ArrowTrans.localEulerAngles = new Vector3(0, 0, 180);
				SubstArrow.color = new Color32(255, 42, 0, 255); 
				break;
			}
			_substType = value;
		}
	}

	public eDataType DataType
	{
		get { return _dataType; }
		set { _dataType = value; }
	}

	private void UpdateNumber()
	{
		if (Data is Player)
		{
			Num.text = ((Player)Data).Number.ToString();
		}
		else
		{
			// Non-player data hides the number label; this branch never shows it again.
			Num.gameObject.SetActive(false);
		}
	}

	protected override void OnEvent(ExtentionBehaviour.CallEventArgs callEventArgs)
	{
		// Compares by reference, so only the event for this exact player object refreshes the
		// number.
		if (Data == callEventArgs.Content)
		{
			UpdateNumber();
		}
	}

	public void ShirtInRow(bool value)
	{
		_shirtInRow = value;
		SetColors();
	}

	public void SetType(int type)
	{
		Decor.spriteName = string.Format("shirt_part_small_{0}", type);
		// Shirt types at or above FirstVipShirtID add a second decor layer named with a "_2"
		// suffix. Lower types hide that layer.
		if (type >= GlobalVars.FirstVipShirtID) { Decor2.spriteName = string.Format("shirt_part_small_{0}_2", type); }
		Decor2.gameObject.SetActive(type >= GlobalVars.FirstVipShirtID);
	}

	public void SetNumber(int num)
	{
		Num.text = num.ToString();
	}

	public void SetPrimaryColor(Color color)
	{
		// The RGB comes from the argument, but the alpha is taken from the shirt's current alpha
		// so a fade is not undone.
		Shirt.color = new Color(color.r, color.g, color.b, Shirt.alpha);
	}

	public void SetSecondaryColor(Color color)
	{
		Decor.color = new Color(color.r, color.g, color.b, Shirt.alpha);
	}

	public void SetThirdColor(Color color)
	{
		Decor2.color = new Color(color.r, color.g, color.b, Shirt.alpha);
	}

	public void SetNumberColor(Color color)
	{
		Num.color = color;
	}

	public void SetNumberOverlayColor(Color color)
	{
		Num.effectColor = color;
	}

	public void SetColors(bool home = true)
	{
		switch (_dataType)
		{
		case eDataType.PLAYER: SetColorsPlayer(home); break;
		case eDataType.REPLAY: SetColorsReplayData(); break;
		}
	}

	private void SetColorsPlayer(bool home)
	{
		Player player = Data is Player ? (Player)Data : null;
		if (_shirtInRow)
		{
			Num.alpha = 1f;
			// Goalkeepers always get the fixed goalkeeper look, whatever the team kit.
			if (player != null && player.Position == Positions.GK)
			{
				SetupForGk();
			}
			else
			{
				KitInfo KitInfo = null;
				if (player != null)
				{
					// Player data uses the player's own team kit for home, or the current match
					// opponent's kit for away.
					KitInfo = home ? Globals.Instance.State.Team.Kit : Globals.Instance.State.CurrentMatch.Opponent.Kit;
				}
				else if (Data is BaseTeamInfo)
				{
					KitInfo = (Data as BaseTeamInfo).Kit;
				}
				else if (Data is ChampionshipPod)
				{
					// For a championship pod, Param 0 picks Team0's kit and any other value picks
					// Team1's.
					KitInfo = (int)Param == 0 ? (Data as ChampionshipPod).Team0.Kit : (Data as ChampionshipPod).Team1.Kit;
				}
				
				Shirt.color = new Color(KitInfo.PrimaryColor.r, KitInfo.PrimaryColor.g, KitInfo.PrimaryColor.b, Shirt.alpha);
				Decor.spriteName = "shirt_part_small_" + KitInfo.Type.ToString();
				Decor.color = new Color(KitInfo.SecondaryColor.r, KitInfo.SecondaryColor.g, KitInfo.SecondaryColor.b, Decor.alpha);
				if (KitInfo.Type >= GlobalVars.FirstVipShirtID) { Decor2.spriteName = "shirt_part_small_" + KitInfo.Type.ToString() + "_2"; }
				Decor2.gameObject.SetActive(KitInfo.Type >= GlobalVars.FirstVipShirtID);
				Decor2.color = new Color(KitInfo.ThirdColor.r, KitInfo.ThirdColor.g, KitInfo.ThirdColor.b, Decor2.alpha);
				Num.color = KitInfo.GetShirtNumberColor();
				Num.effectColor = KitInfo.GetShirtOutlineColor();
			}
			// The out-of-row branch hides the substitution marker, so it is shown again here when
			// a substitution is set.
			if (_substType != eSubstType.NONE)
			{
				SubstBkg.gameObject.SetActive(true);
				SubstArrow.gameObject.SetActive(true);
			}
			
		}
		else
		{
			// Out of the row: the shirt and first decor turn a flat light grey. The number becomes
			// black at 30% alpha, and the VIP layer and marker are hidden.
			Num.color = Color.black;
			Num.alpha = 0.3f;
			Decor2.gameObject.SetActive(false);

			Shirt.color = new Color(0.8f, 0.8f, 0.8f, 1f);			
			Decor.color = new Color(0.8f, 0.8f, 0.8f, 1f);
			SubstBkg.gameObject.SetActive(false);
			SubstArrow.gameObject.SetActive(false);
		}
	}

	private void SetColorsReplayData()
	{
		var ReplayData = Data is ReplayData ? (ReplayData)Data : null;
		
		Num.gameObject.SetActive(false);
		
		if (ReplayData != null)
		{
			// Assigning a Color replaces alpha too, so each sprite's alpha is saved and put back.
			// The second decor layer reuses the first decor's saved alpha.
			float tmp = Shirt.alpha;
			Shirt.color = ReplayData.GuestKit.PrimaryColor;
			Shirt.alpha = tmp;
			
			tmp = Decor.alpha;
			Decor.spriteName = "shirt_part_small_" + ReplayData.GuestKit.Type;
			Decor.color = ReplayData.GuestKit.SecondaryColor;
			Decor.alpha = tmp;
			if (ReplayData.GuestKit.Type >= GlobalVars.FirstVipShirtID) { Decor2.spriteName = "shirt_part_small_" + ReplayData.GuestKit.Type.ToString() + "_2"; }
			Decor2.gameObject.SetActive(ReplayData.GuestKit.Type >= GlobalVars.FirstVipShirtID);
			Decor2.color = ReplayData.GuestKit.ThirdColor;
			Decor2.alpha = tmp;
		}
	}

	public void SetColors(ShirtColors colors)
	{
		// Colors are applied as given, alpha included, with no change to sprite names or layer
		// visibility.
		Num.color = colors.NumColor;
		Num.effectColor = colors.NumOverlayColor;
		Shirt.color = colors.PrimaryColor;
		Decor.color = colors.SecondaryColor;
		Decor2.color = colors.ThirdColor;
	}

	public void SetupForGk()
	{
		// Uses a fixed body tint, the "gk" decor sprite and a grey decor tint, with a white number
		// outline. The VIP layer is hidden.
		Shirt.color = new Color(1f, 0.57f, 0f, Shirt.alpha);
		Decor.spriteName = "shirt_part_small_gk";		
		Decor.color = new Color(0.5f, 0.5f, 0.5f, Decor.alpha);
		Decor2.gameObject.SetActive(false);
		Num.effectColor = Color.white;
	}

	public KitInfo KitInfo
	{
		set
		{
			Shirt.color = new Color(value.PrimaryColor.r, value.PrimaryColor.g, value.PrimaryColor.b, Shirt.alpha);
			Decor.spriteName = "shirt_part_small_" + value.Type.ToString();
			Decor.color = new Color(value.SecondaryColor.r, value.SecondaryColor.g, value.SecondaryColor.b, Decor.alpha);
			if (value.Type >= GlobalVars.FirstVipShirtID) { Decor2.spriteName = "shirt_part_small_" + value.Type.ToString() + "_2"; }
			Decor2.gameObject.SetActive(value.Type >= GlobalVars.FirstVipShirtID);
			Decor2.color = new Color(value.ThirdColor.r, value.ThirdColor.g, value.ThirdColor.b, Decor2.alpha);
			Num.color = value.GetShirtNumberColor();
			Num.effectColor = value.GetShirtOutlineColor();
		}
	}

	public void SetData(Tshirt shirt, bool useNumber = true)
	{
		// Builds a KitInfo from the shirt and applies it through the KitInfo setter. useNumber
		// only toggles the number's visibility.
		KitInfo info = new KitInfo();
		info.Init(shirt);
		KitInfo = info;
		Num.gameObject.SetActive(useNumber);
	}
}
