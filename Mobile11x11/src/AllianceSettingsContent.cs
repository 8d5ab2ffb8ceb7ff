/*
 * Edits the local alliance's title, motto, approval mode, minimum manager level and emblem. Awake
 * sets input limits, builds a preview logo with default colors, attaches a logo picker next to it
 * and wires the dismiss, cancel and save buttons. UpdateData copies the local alliance into the
 * form and closes any open popups. It runs on Init, on enable after Init, on the alliance-updated
 * event while enabled, and on cancel. _colors holds the background, first and second colors at
 * indices 0 to 2, matching the logo slots, and OnSave writes the form back and calls
 * UpdateLocalAlliance.
 */
using System;
using UnityEngine;
using Selravex.UI;
using Mobile11x11;
using selrizo;


public class AllianceSettingsContent : MonoBehaviour
{
	[SerializeField] private UIInput _titleLbl;
	[SerializeField] private GameObject _logoContainer;
    [SerializeField] private SelravexUISprite[] _colorsSp;
    [SerializeField] private SelravexUISprite[] _colorsSelectedSp;
	[SerializeField] private UIInput _sloganLbl;
	[SerializeField] private UIInput _managerMinLvlLbl;
	[SerializeField] private ApprovalType _approval;

	[SerializeField] private DialogButtonCreator _dismissCreator;
	[SerializeField] private DialogButtonCreator _cancelCreator;
	[SerializeField] private DialogButtonCreator _saveCreator;

	[NonSerialized]
	public BaseDialog dialog;

	private DialogButton _dismissButton;
	private DialogButton _cancelButton;
	private DialogButton _saveButton;
	private AllianceLogo logo;
    private Color[] _colors;
    /// <summary>
    /// The color slot being edited in the picker, or -1 for none. The color setters also set it
    /// briefly.
    /// </summary>
    private int _colorNum = -1;
    private int _logoType;
    private ColorPicker cp;
	private AllianceLogosList logoList;

	private bool _isInited;

	void Awake()
	{
		_colors = new Color[3];

		AllianceParameters parms = Singleton<Globals>.Instance.Parms.AllianceParam;
		_titleLbl.characterLimit = (int) parms.TitleMaxLength;
		_sloganLbl.characterLimit = (int) parms.MottoLength;

        logo = Selravex.SelravexUtils.AddChild<AllianceLogo>(_logoContainer, GlobalVars.AllianceLogoPath);
        // Set through the property so that the stored type and the preview logo stay in step.
        LogoType = 1;
        
        // Each color setter paints the swatch, stores the value and tints the logo. These defaults
        // last until UpdateData loads real values.
        LogoBackgroundColor = new Color32(194, 194, 194, 255);
        LogoFirstColor      = new Color32( 60,  60,  60, 255);
        LogoSecondColor     = new Color32(255, 255, 255, 255);
        UIEventListener.Get(logo.LogoParts[0].gameObject).onClick += OnLogoClick;
        
        logo.SetSize(340);

        logoList = Selravex.SelravexUtils.AddChild<AllianceLogosList>(logo.transform.parent.gameObject, GlobalVars.AllianceLogosListPath);
        // "Click" is passed as a don't-hide tag, and OnLogoClick gives the preview logo that tag,
        // so pressing the preview does not close the picker.
        logoList.Init(LogoSelected, OnHideLogosList, new System.Collections.Generic.List<string>{ "Click" });
        // The list's corner is placed half the logo's width plus 32 to the right of the logo's
        // position, and half its height up.
        logoList.transform.localPosition = new Vector3(logo.transform.localPosition.x + logo.LogoParts[0].width / 2 + 32, logo.transform.localPosition.y + logo.LogoParts[0].height / 2);

		_dismissButton = _dismissCreator.CreateButton();
		_cancelButton = _cancelCreator.CreateButton();
		_saveButton = _saveCreator.CreateButton();

		EventDelegate.Add(_dismissButton.Button.onClick, OnDismiss);
		EventDelegate.Add(_cancelButton.Button.onClick, OnCancel);
		EventDelegate.Add(_saveButton.Button.onClick, OnSave);

	    // The disband listener lasts until OnDestroy, unlike the update listener, which follows
	    // enable and disable.
	    EventManager.Instance.addEventListener(InGameEvent.UI_YOUR_ALLIANCE_WAS_DISBANDED, OnAllianceDisbanded);
	}

    void Start()
    {
        cp = ColorPicker.Instance;
        // The shared ColorPicker is set up in Start and cleared in OnDestroy.
        cp.Init(OnHoverItem, OnPressItem, OnHideColorPicker, new System.Collections.Generic.List<string> { "Click" });
        cp.SetPosition(_colorsSp[0].transform, new Vector3(-_colorsSp[0].width / 2, -_colorsSp[0].height / 2, 0));

        UICamera.onPress += OnAnyPress;
    }

	void OnEnable()
	{
        EventManager.Instance.addEventListener(InGameEvent.UI_ALLIANCE_UPDATED, UpdateData);

		// Before Init has run, enabling loads nothing.
		if (_isInited)
		{
			UpdateData(); 
		}
	}

	void OnDisable()
	{
        EventManager.Instance.removeEventListener(InGameEvent.UI_ALLIANCE_UPDATED, UpdateData);
	}
	
	public void Init()
	{
		_isInited = true;

		// If the object is inactive, OnEnable does the load later.
		if (gameObject.activeSelf)
		{
			UpdateData();    
		}
	}
	
	void UpdateData(ExtentionBehaviour.CallEventArgs arg = null)
	{
		AllianceInfo info = Singleton<Globals>.Instance.State.Alliance.Local;

		_titleLbl.value = info.Title;
		_sloganLbl.value = info.Motto;
		_approval.SetApprovalState(info.Approval);
		_managerMinLvlLbl.value = info.MinManagerLevel.ToString();

        LogoType            = info.Emblem.Type;
        LogoFirstColor      = info.Emblem.PrimaryColor;
        LogoSecondColor     = info.Emblem.SecondaryColor;
        LogoBackgroundColor = info.Emblem.BackgroundColor;

		_titleLbl.RemoveFocus();
		_sloganLbl.RemoveFocus();
		_managerMinLvlLbl.RemoveFocus();

		logoList.Hide();
		_approval.Close();

	    // cp is only assigned in Start, and UpdateData can run earlier through Init.
	    if (cp != null)
	    {
	        cp.Hide();
	    }
	}

    public int LogoType
    {
        get
        {
            return _logoType;
        }
        set
        {
            _logoType = value;
            logo.LogoType = value;
        }
    }

    public Color LogoBackgroundColor
    {
        get
        {
            return _colors[0];
        }
        set
        {
            // The setter borrows _colorNum for SetColor and then resets it to -1. For example,
            // LogoFirstColor = c tints swatch 1 and logo slot 1, then clears the slot.
            _colorNum = 0;
            SetColor(value);
            _colorNum = -1;
        }
    }

    public Color LogoFirstColor
    {
        get
        {
            return _colors[1];
        }
        set
        {
            _colorNum = 1;
            SetColor(value);
            _colorNum = -1;
        }
    }

    public Color LogoSecondColor
    {
        get
        {
            return _colors[2];
        }
        set
        {
            _colorNum = 2;
            SetColor(value);
            _colorNum = -1;
        }
    }

    /// <summary>
    /// Needs _colorNum between 0 and 2. It writes the swatch, the stored color and the logo
    /// together.
    /// </summary>
    private void SetColor(Color clr)
    {
        _colorsSp[_colorNum].color = clr;
        _colors[_colorNum] = clr;
        logo.SetColor(_colorNum, clr);
    }

    public void ShowBackgroundColorPanel()
    {
        ShowColorPanel(0);
    }

    public void ShowFirstColorPanel()
    {
        ShowColorPanel(1);
    }

    public void ShowSecondColorPanel()
    {
        ShowColorPanel(2);
    }

    private void ShowColorPanel(int colorNum)
    {
        SoundManager.Instance.PlayFX(GlobalVars.SoundButtonClick);
        // Opening the slot already being edited does nothing. Choosing another slot shows the
        // picker and moves the highlight.
        if (_colorNum != colorNum)
        {
            _colorNum = colorNum;
            cp.Show();
            UpdateSelected();
        }
    }

    private void UpdateSelected()
    {
        for (int i = 0; i < _colorsSelectedSp.Length; i++)
        {
            _colorsSelectedSp[i].gameObject.SetActive(i == _colorNum);
        }
    }

    private void OnHoverItem(ColorItem item, bool isOver)
    {
        if (isOver)
        {
            // Hovering previews the color on the swatch only. Leaving restores the stored color.
            // The range check covers _colorNum being -1.
            if (_colorNum >= 0 && _colorNum < _colorsSp.Length)
            {
                _colorsSp[_colorNum].color = item.ColorSprite.color;
            }
        }
        else
        {
            if (_colorNum >= 0 && _colorNum < _colorsSp.Length)
            {
                _colorsSp[_colorNum].color = _colors[_colorNum];
            }
        }
    }

    private void OnPressItem(ColorItem item, bool isPressed)
    {
        if (isPressed)
        {
            SoundManager.Instance.PlayFX(GlobalVars.SoundButtonClick);
            // A press commits the color to the swatch, _colors and the logo for the current slot.
            SetColor(item.ColorSprite.color);
        }
    }

    private void OnHideColorPicker()
    {
        _colorNum = -1;
        UpdateSelected();
    }

    void OnLogoClick( GameObject go )
    {
        SoundManager.Instance.PlayFX(GlobalVars.SoundButtonClick);
        // Clicks are ignored while the list is fully shown. The preview gets the "Click" tag so
        // that pressing it does not hide the list.
        if (!logoList.Active)
        {
            logo.LogoParts[0].gameObject.tag = "Click";
            logoList.gameObject.SetActive(true);
            logoList.Show(_colors);
        }
    }

    void LogoSelected(int type)
    {
        LogoType = type;
        // The tag goes back to Untagged when the list closes by selection or by hiding.
        logo.LogoParts[0].gameObject.tag = "Untagged";
    }

    void OnHideLogosList()
    {
        logo.LogoParts[0].gameObject.tag = "Untagged";
    }

	void OnDismiss()
	{
		AllianceInfo info = Singleton<Globals>.Instance.State.Alliance.Local;
		// An alliance with more than one member only gets a message. Disbanding is offered only
		// when one member is left.
		if (info.Members.Count > 1)
		{
			Utils.ShowMessageDialog("attention", "alliance_is_not_empty", true, true, true, "ok");
		}
		else
		{
			Utils.ShowApprovalDialog("attention", "alliance_dismiss_approval", "continue", OnDismissApproved, "cancel");
		}
	}
	
	void OnDismissApproved()
	{
		Singleton<Globals>.Instance.State.Alliance.DisbandLocalAlliance();
	}

	void OnCancel()
	{
		// Cancel throws away edits by reloading the stored values.
		UpdateData();
	}

    void OnSave()
    {
		// An empty title and a title shorter than TitleMinLength are both rejected. With a minimum
		// of 3, "ab" shows the too-short message.
		if (!string.IsNullOrEmpty(_titleLbl.value))
		{
			if(_titleLbl.value.Length < Singleton<Globals>.Instance.Parms.AllianceParam.TitleMinLength)
			{
				Utils.ShowMessageDialog("guild_title_is_less", "guild_title_is_less_text", true, true, true, "ok");
			}
			else
			{
				AllianceInfo info = Singleton<Globals>.Instance.State.Alliance.Local;
				info.Approval = _approval.WhisApproval;
				int i = 0;
				// Text that is not a number leaves MinManagerLevel unchanged.
				if (int.TryParse(_managerMinLvlLbl.value, out i))
				{
					info.MinManagerLevel = i;
				}
				info.Title = _titleLbl.value;
	            info.Motto = _sloganLbl.value;
	            info.Emblem.Type = LogoType;
	            info.Emblem.PrimaryColor = LogoFirstColor;
	            info.Emblem.SecondaryColor = LogoSecondColor;
	            info.Emblem.BackgroundColor = LogoBackgroundColor;
	            
	            // The form is written into the local AllianceInfo first, then UpdateLocalAlliance
	            // sends it.
	            Singleton<Globals>.Instance.State.Alliance.UpdateLocalAlliance();
	            Utils.ShowMessageDialog(string.Empty, "alliance_settings_saved", true, true, true, "ok");
			}
		}
		else
		{
			Utils.ShowMessageDialog("guild_title_is_null", "guild_title_is_null_text", true, true, true, "ok");
		}
    }

    private void OnAllianceDisbanded(ExtentionBehaviour.CallEventArgs args)
    {
        // dialog is assigned by the owner of this content. Disbanding closes it at once.
        dialog.DestroyDialogNow(false);

        MessageDialog msgDlg = Utils.ShowMessageDialog("attention", "allince_disbanded_dialog_message");
        msgDlg.openSound = null;
    }

    void OnDestroy()
    {
        EventManager.Instance.removeEventListener(InGameEvent.UI_YOUR_ALLIANCE_WAS_DISBANDED, OnAllianceDisbanded);

        if (cp != null)
        {
            cp.Clear();
        }

        // Removed here because UICamera.onPress is static.
        UICamera.onPress -= OnAnyPress;
    }

    public void OnLevelInputChange()
    {
        string val = _managerMinLvlLbl.value;
        if(val.Contains("-"))
        {
            // Minus signs are removed as the user types, so "-5" becomes "5".
            _managerMinLvlLbl.value = val.Replace("-", string.Empty);
        }
    }
    
    void OnAnyPress(GameObject go, bool state)
    {
        // The approval dropdown closes on any press outside objects tagged "DropDownClick", but
        // only while it is open.
        if (state && _approval.State && !go.CompareTag("DropDownClick"))
        {
            _approval.Close();    
        }
    }
}
