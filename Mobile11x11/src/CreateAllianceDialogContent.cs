/*
 * Drives the alliance-creation form. It caps the title and slogan inputs from alliance parameters,
 * builds a logo preview, and lets the player pick a logo type from a pop-up list and three colors
 * from the shared color picker. _colorNum holds the color slot the picker is editing (0
 * background, 1 first, 2 second), or -1 for none; the color property setters set it only for the
 * span of one SetColor call. Create checks the title, parses the minimum manager level, and sends
 * the create request with an emblem built from the current choices. It closes the dialog when the
 * created event arrives.
 */
using System.Collections.Generic;
using Selravex.UI;
using Mobile11x11;
using UnityEngine;
using Selravex;


public class CreateAllianceDialogContent : MonoBehaviour
{
	public UIInput			titleLbl;
	public GameObject		logoContainer;
	public SelravexUISprite[]	_colorsSp;
	public SelravexUISprite[]	_colorsSelectedSp;
	public UIInput 			sloganLbl;
	public UIInput 			managerMinLvlLbl;
	public ApprovalType		approval;
	public CreateAllianceDialog Dlg;
	
	AllianceLogo			logo;
	Color[] 				_colors;
	int 					_logoType;
	/// <summary>
	/// Starts at -1, so the first ShowColorPanel call for any slot differs from it and opens the
	/// picker.
	/// </summary>
	int 					_colorNum = -1;
	ColorPicker 			cp;
	AllianceLogosList		logoList;
	
	void Awake()
	{
		// Must be allocated before the color setters below run, because SetColor writes into it.
		_colors			= new Color[3];

		var param		= Globals.Instance.Parms.AllianceParam;
		titleLbl.characterLimit	= param.TitleMaxLength;
		sloganLbl.characterLimit = param.MottoLength;
		
		// The logo has to exist before LogoType and the color setters run, since each of them
		// writes to it.
		logo			= SelravexUtils.AddChild<AllianceLogo>(logoContainer, GlobalVars.AllianceLogoPath);

		logo.SetSize(340);
		
		// Each setter goes through SetColor, so the swatch sprite, the stored color and the
		// preview logo all start from the same default.
		LogoType 			= param.LogoDefaultType;
		LogoBackgroundColor	= param.LogoDefaultBackgroundColor;
		LogoFirstColor		= param.LogoDefaultFirstColor;
		LogoSecondColor		= param.LogoDefaultSecondColor;
		
		// Only the first logo part is clickable; clicking it opens the logo type list.
		UIEventListener.Get(logo.LogoParts[0].gameObject).onClick += OnLogoClick;
		
		logoList		= SelravexUtils.AddChild<AllianceLogosList>(logo.transform.parent.gameObject, GlobalVars.AllianceLogosListPath);
		// The logo part carries the same "Click" tag while the list is open, and gets "Untagged"
		// again when a type is picked or the list hides.
		logoList.Init(LogoSelected, OnHideLogosList, new List<string>() { "Click" });
		
		// Places the list right of the logo by half the part's width plus 32, and raised by half
		// its height. For example, a 340 by 340 part gives x + 202 and y + 170.
		logoList.transform.localPosition = new Vector3(
				logo.transform.localPosition.x + logo.LogoParts[0].width / 2 + 32, 
				logo.transform.localPosition.y + logo.LogoParts[0].height / 2);
	}
	
	void Start()
	{
		// The picker is a shared instance, so Start points its callbacks at this form, and
		// OnDestroy calls Clear on it.
		cp		= ColorPicker.Instance;
		cp.Init(OnHoverItem, OnPressItem, OnHideColorPicker, new List<string>() { "Click" });
		// Anchors the picker to the first swatch, offset down-left by half the swatch's size.
		cp.SetPosition(_colorsSp[0].transform, new Vector3(
				-_colorsSp[0].width / 2,
				-_colorsSp[0].height / 2));

		// Global press hook, used only to close the approval dropdown; it is removed in OnDestroy.
		UICamera.onPress += OnAnyPress;
	}

	public int LogoType
	{
		get { return _logoType; }
		set
		{
			_logoType		= value;
			logo.LogoType	= value;
		}
	}
	
	public Color LogoBackgroundColor
	{
		get { return _colors[0]; }
		set
		{
			// Targets slot 0 for one SetColor call, then resets to -1, meaning no slot is being
			// edited.
			_colorNum = 0;
			SetColor (value);
			_colorNum = -1;
		}
	}

	public Color LogoFirstColor
	{
		get { return _colors[1]; }
		set
		{
			_colorNum = 1;
			SetColor (value);
			_colorNum = -1;
		}
	}

	public Color LogoSecondColor
	{
		get { return _colors[2]; }
		set
		{
			_colorNum = 2;
			SetColor (value);
			_colorNum = -1;
		}
	}
	
	/// <summary>
	/// Writes clr into the slot named by _colorNum: the swatch sprite, the stored color the getters
	/// return, and the matching logo part. _colorNum must be 0–2 here.
	/// </summary>
	void SetColor(Color clr)
	{
		_colorsSp[_colorNum].color	= clr;
		_colors[_colorNum] 			= clr;
		logo.SetColor(_colorNum, clr);
	}
	
	public void ShowBackgroundColorPanel()
	{
		ShowColorPanel (0);
	}

	public void ShowFirstColorPanel()
	{
		ShowColorPanel (1);
	}

	public void ShowSecondColorPanel()
	{
		ShowColorPanel (2);
	}
	
	void ShowColorPanel(int colorNum)
	{
		SoundManager.Instance.PlayFX(GlobalVars.SoundButtonClick);
		// Pressing the slot already being edited only plays the sound. A different slot switches
		// the target, shows the picker and moves the selection marker.
		if (_colorNum != colorNum) 
		{
			_colorNum = colorNum;
			cp.Show();
			UpdateSelected();
		}
	}

	void UpdateSelected()
	{
		for(int i = 0; i < _colorsSelectedSp.Length; i++)
		{
			// Only the edited slot's marker shows; with _colorNum at -1, every marker hides.
			_colorsSelectedSp[i].gameObject.SetActive(i == _colorNum);
		}
	}
	
	void OnHoverItem(ColorItem item, bool isOver)
	{
		// Hover only tints the swatch. Moving off restores the stored color, because _colors
		// changes only on a press.
		if(isOver) 
			_colorsSp[_colorNum].color = item.ColorSprite.color;
		else
			_colorsSp[_colorNum].color = _colors[_colorNum];
	}
	
	void OnPressItem(ColorItem item, bool isPressed)
	{
		// A press commits the color to the slot, its stored value and the logo.
		if(isPressed) 
		{
			SoundManager.Instance.PlayFX(GlobalVars.SoundButtonClick);
			SetColor(item.ColorSprite.color);
		}
	}
	
	void OnHideColorPicker()
	{
		// Once the picker hides, no slot is edited and all markers hide.
		_colorNum = -1;
		UpdateSelected();
	}
	
	void OnLogoClick(GameObject go)
	{
		SoundManager.Instance.PlayFX(GlobalVars.SoundButtonClick);
		// Opens the list only if it is not already active, and hands it the current three colors.
		if(!logoList.Active)
		{
			logo.LogoParts[0].gameObject.tag = "Click";
			logoList.gameObject.SetActive(true);
			logoList.Show(_colors);
		}
	}
	
	void LogoSelected(int type)
	{
		LogoType						= type;
		logo.LogoParts[0].gameObject.tag	= "Untagged";
	}
	
	void OnHideLogosList()
	{
		logo.LogoParts[0].gameObject.tag	= "Untagged";
	}
	
	public void Create()
	{
		// Checks in order: empty title, then a title shorter than TitleMinLength. Either case
		// shows a message and sends nothing.
		if(!string.IsNullOrEmpty(titleLbl.value))
		{
			if(titleLbl.value.Length < Globals.Instance.Parms.AllianceParam.TitleMinLength)
			{
				Utils.ShowMessageDialog("guild_title_is_less", "guild_title_is_less_text", true, true, true, "ok", null);
				return;
			}

			int lvl = 0;
			
			// An empty or non-numeric level falls back to 1; OnLevelInputChange strips minus signs
			// as the player types.
			if (!int.TryParse(managerMinLvlLbl.value, out lvl))
				lvl = 1;
			
			Debug.LogFormat("{0}    {1}    {2}     {3}", titleLbl.value, sloganLbl.value, lvl, approval.WhisApproval);
			
			var emblem				= new AllianceEmblem();
			emblem.Type				= LogoType;
			emblem.PrimaryColor		= LogoFirstColor;
			emblem.SecondaryColor	= LogoSecondColor;
			emblem.BackgroundColor	= LogoBackgroundColor;
			
			SoundManager.Instance.PlayFX(GlobalVars.SoundButtonClick);
			
			// Registered before the request is sent; OnDestroy removes it.
			EventManager.Instance.addEventListener(InGameEvent.SFS_ALLIANCE_WAS_CREATED, OnAllianceWasCreated);
			SFSllxll.Instance.CreateGuildRequest(titleLbl.value, sloganLbl.value, lvl, approval.WhisApproval, emblem);
			
			// The creation price in E_BOOST is subtracted from local resources as soon as the
			// request is sent, without waiting for the created event.
			Globals.Instance.State.Resources.SubResourceCount(eCurrency.E_BOOST,
			                                                  Globals.Instance.Parms.AllianceParam.CreateBoosterPrice);
		}
		else
		{
			Utils.ShowMessageDialog("guild_title_is_null", "guild_title_is_null_text", true, true, true, "ok", null);
		}
	}
	
	public void OnAllianceWasCreated(ExtentionBehaviour.CallEventArgs arg)
	{
		Dlg.DestroyDialogNow();
	}
	
	void OnDestroy()
	{
		// cp is set only in Start, hence the null check.
		if(cp != null)
			cp.Clear();
		EventManager.Instance.removeEventListener(InGameEvent.SFS_ALLIANCE_WAS_CREATED, OnAllianceWasCreated);
		UICamera.onPress -= OnAnyPress;
	}
	
	public void OnLevelInputChange()
	{
		string val 	= managerMinLvlLbl.value;
		
		// For example, "-5" becomes "5".
		if(val.Contains("-"))
			managerMinLvlLbl.value = val.Replace("-", string.Empty);
	}

	private void OnAnyPress(GameObject go, bool state)
	{
		// A press anywhere closes an open approval dropdown, unless the pressed object is tagged
		// "DropDownClick".
		if(state && approval.State && !go.CompareTag("DropDownClick"))
			approval.Close();

	}
}
