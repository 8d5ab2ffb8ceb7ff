/*
 * Drives the kit editor: a horizontally scrolling grid of shirts that grow near the centre, three
 * colour swatches that open a shared ColorPicker, and a small preview shirt. Start loads the
 * team's saved colours and places the picker; one frame later it centres the saved shirt type.
 * Centring a shirt runs onSelectShirt, which updates the preview and shows the third colour for
 * VIP shirts. It enables the dialog's buttons only if the player's VIP level is high enough.
 * _colorNum tells SetColor which swatch to change, so Dlg must be set before a shirt is centred.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Mobile11x11;
using Selravex.UI;
using UnityEngine;

public class ChooseFormContent : MonoBehaviour
{
	private const string smallShirtSpriteName = "shirt_part_small_";

	/// <summary>
	/// This is the resting scale for shirts that are not next to the centre.
	/// </summary>
	private const float shirtScale = 0.645f;

	/// <summary>
	/// It is negative so that 1 + scaleFactor * t runs from 1 at t = 0 down to shirtScale, 0.645,
	/// at t = 1.
	/// </summary>
	private const float scaleFactor = -0.355f;

	/// <summary>
	/// This is the minimum gap kept between the colour panel's right edge and half the screen
	/// width.
	/// </summary>
	private const int colorsPanelMinPad = 50;

	[SerializeField]
	private UIScrollView _scrollView;

	[SerializeField]
	private UIGrid _shirtsGrid;

	[SerializeField]
	private UICenterOnChild _centerScript;

	[SerializeField]
	private UITable _controlsTable;

	[SerializeField]
	private UISprite _firstColorSp;

	[SerializeField]
	private UISprite _secondColorSp;

	[SerializeField]
	private UISprite _thirdColorSp;

	[SerializeField]
	private UISprite _smallShirt;

	[SerializeField]
	private GameObject _needVipContainer;

	[SerializeField]
	private SelravexUISprite _vipSprite;

	[SerializeField]
	private UIButton _guestFormButton;

	private int selectedShirtNum;

	private List<Transform> _shirtsList;

	private Color[] _colors;

	private UISprite[] _colorsSp;

	/// <summary>
	/// This is the swatch being edited: 0 to 2 while a swatch is chosen, or -1 when none is.
	/// </summary>
	private int _colorNum = -1;

	/// <summary>
	/// This is the last seen scroll x; Update only rescales when it changes.
	/// </summary>
	private float _scrollViewCurrentPosX;

	[NonSerialized]
	public ChooseFormDialog Dlg;

	/// <summary>
	/// One cached 0.3 s wait is reused by every shirt click.
	/// </summary>
	private WaitForSeconds _shirtClickWait;

	private ColorPicker cp;

	private void Start()
	{
		_shirtClickWait = new WaitForSeconds(0.3f);
		_colors = new Color[3];
		_colorsSp = new UISprite[3]
		{
			_firstColorSp,
			_secondColorSp,
			_thirdColorSp
		};
		_shirtsList = _shirtsGrid.GetChildList();
		if (MonoBehaviourSingleton<TutorialController>.Instance.GetCurrentChain() != null && MonoBehaviourSingleton<TutorialController>.Instance.GetCurrentChain().Type == eTutorChain.CHOOSE_FORM)
		{
			foreach (Transform shirt in _shirtsList)
			{
				// Shirt objects are named "Shirt<n>"; Substring(5) takes n. In the form tutorial,
				// the VIP shirts, numbered 100 and above, are hidden.
				int shirtNumber = int.Parse(shirt.name.Substring(5));
				if (shirtNumber >= GlobalVars.FirstVipShirtID)
				{
					shirt.gameObject.SetActive(value: false);
				}
			}
			_shirtsGrid.Reposition();
		}
		// Centring a shirt, whether by drag, click or KitType, calls onSelectShirt.
		_centerScript.onCenter = onSelectShirt;
		// Each setter runs SetColor, which tints every shirt and the preview. cp is still null
		// here, so SetColor's tutorial check cannot hide the picker.
		PrimaryColor = Singleton<Globals>.Instance.State.Team.Kit.PrimaryColor;
		SecondaryColor = Singleton<Globals>.Instance.State.Team.Kit.SecondaryColor;
		ThirdColor = Singleton<Globals>.Instance.State.Team.Kit.ThirdColor;
		_scrollViewCurrentPosX = _scrollView.transform.localPosition.x;
		cp = ColorPicker.Instance;
		// The hover, press and hide callbacks are bound here, and each one acts on the swatch at
		// _colorNum.
		cp.Init(OnHoverItem, OnPressItem, OnHideColorPicker, new List<string>
		{
			"Click",
			"TutorialColor"
		});
		cp.SetPosition(base.transform, new Vector3(390f, 490f, 0f));
		float halfScreenWidth = SelravexUIRoot.Instance.ScreenWidth / 2f;
		// If the panel would end within 50 units of half the screen width, it is moved left. For
		// example, half width 640, panel width 300 at x 400 gives 750 > 640, so x becomes 640 -
		// 300 - 50 = 290.
		if (cp.ColorsPanel.transform.localPosition.x + (float)cp.ColorsPanel.width + colorsPanelMinPad > halfScreenWidth)
		{
			Vector3 localPosition = cp.ColorsPanel.transform.localPosition;
			localPosition.x = halfScreenWidth - (float)cp.ColorsPanel.width - colorsPanelMinPad;
			cp.ColorsPanel.transform.localPosition = localPosition;
		}
		StartCoroutine(SetKit());
	}

	private IEnumerator SetKit()
	{
		// KitType is set one frame after Start, and the centred shirt is then forced to full
		// scale.
		yield return null;
		KitType = Singleton<Globals>.Instance.State.Team.Kit.Type;
		_centerScript.centeredObject.transform.localScale = Vector3.one;
	}

	private void Update()
	{
		if (_scrollViewCurrentPosX != _scrollView.transform.localPosition.x)
		{
			_scrollViewCurrentPosX = _scrollView.transform.localPosition.x;
			// centreIndex is the fractional shirt index under the centre. For example, a scroll at
			// x = -250 with cellWidth 200 gives 1.25, so shirt 1 scales to 1 - 0.355*0.25 ≈ 0.91
			// and shirt 2 to 1 - 0.355*0.75 ≈ 0.73.
			float centreIndex = (0f - _scrollViewCurrentPosX) / _shirtsGrid.cellWidth;
			if (centreIndex < 0f)
			{
				// When scrolled past either end, centreIndex is clamped just inside the range so
				// Floor and Ceil stay valid indexes.
				if (centreIndex < -0.999f)
				{
					centreIndex = -0.999f;
				}
				// Past the left end, only shirt 0 is scaled, and it shrinks as the overscroll
				// grows. For example, centreIndex -0.5 gives 1 - 0.355 * 0.5 ≈ 0.82.
				ResetScale(1);
			}
			else if (centreIndex > _shirtsList.Count - 1)
			{
				if (centreIndex > _shirtsList.Count - 0.001f)
				{
					centreIndex = _shirtsList.Count - 0.001f;
				}
				// Past the right end, the second-last shirt goes to resting scale and only the
				// Floor branch scales the last one.
				ResetScale(_shirtsList.Count - 2);
			}
			// At an exact integer index, both branches target the same shirt and give it scale 1.
			if (centreIndex > 0f)
			{
				SetScale(Mathf.FloorToInt(centreIndex), 1f + scaleFactor * (centreIndex - Mathf.Floor(centreIndex)));
			}
			if (centreIndex < _shirtsList.Count - 1)
			{
				SetScale(Mathf.CeilToInt(centreIndex), 1f + scaleFactor * (Mathf.Ceil(centreIndex) - centreIndex));
			}
		}
	}

	public void ShowPrimaryColorPanel()
	{
		ShowColorPanel(0);
	}

	public void ShowSecondaryColorPanel()
	{
		ShowColorPanel(1);
	}

	public void ShowThirdColorPanel()
	{
		ShowColorPanel(2);
	}

	private void ShowColorPanel(int colorNum)
	{
		// Pressing the swatch that is already open does not call cp.Show again, but the tutorial
		// call and the click sound still run. Only the chosen swatch shows its first child.
		if (_colorNum != colorNum)
		{
			_colorNum = colorNum;
			cp.Show();
			_colorsSp[0].transform.GetChild(0).gameObject.SetActive(colorNum == 0);
			_colorsSp[1].transform.GetChild(0).gameObject.SetActive(colorNum == 1);
			_colorsSp[2].transform.GetChild(0).gameObject.SetActive(colorNum == 2);
		}
		MonoBehaviourSingleton<TutorialController>.Instance.ColorClicked();
		MonoBehaviourSingleton<SoundManager>.Instance.PlayFX(GlobalVars.SoundButtonClick);
	}

	private void OnHoverItem(ColorItem item, bool isOver)
	{
		// Hovering previews a colour on the active swatch; leaving restores the stored colour for
		// that swatch.
		if (isOver)
		{
			_colorsSp[_colorNum].color = item.ColorSprite.color;
		}
		else
		{
			_colorsSp[_colorNum].color = _colors[_colorNum];
		}
	}

	private void OnPressItem(ColorItem item, bool isPressed)
	{
		// Only the press-down applies the colour.
		if (isPressed)
		{
			SetColor(item.ColorSprite.color);
			MonoBehaviourSingleton<TutorialController>.Instance.ColorPicked();
			MonoBehaviourSingleton<SoundManager>.Instance.PlayFX(GlobalVars.SoundSelectOutfitColor);
		}
	}

	private void OnHideColorPicker()
	{
		// This clears the active swatch and hides the first child of all three swatches.
		_colorNum = -1;
		_colorsSp[0].transform.GetChild(0).gameObject.SetActive(value: false);
		_colorsSp[1].transform.GetChild(0).gameObject.SetActive(value: false);
		_colorsSp[2].transform.GetChild(0).gameObject.SetActive(value: false);
	}

	private void SetColor(Color clr)
	{
		// _colorNum must be 0 to 2 when this runs.
		_colorsSp[_colorNum].color = clr;
		_colors[_colorNum] = clr;
		// A shirt's colour layers are its child UISprites in order, so the colour index picks the
		// layer. Shirts with fewer sprites are skipped.
		for (int i = 0; i < _shirtsList.Count; i++)
		{
			UISprite[] shirtSprites = _shirtsList[i].gameObject.GetComponentsInChildren<UISprite>();
			if (_colorNum < shirtSprites.Length)
			{
				shirtSprites[_colorNum].color = clr;
			}
		}
		_smallShirt.GetComponentsInChildren<UISprite>()[_colorNum].color = clr;
		TutorialChain currentChain = MonoBehaviourSingleton<TutorialController>.Instance.GetCurrentChain();
		// During the CHOOSE_FORM tutorial, picking a colour at an ACTION step closes the picker.
		if (currentChain != null && currentChain.Type == eTutorChain.CHOOSE_FORM)
		{
			TutorialStep currentStep = currentChain.GetCurrentStep();
			if (cp != null && currentStep != null && currentStep.Type == eTutorStep.ACTION)
			{
				cp.Hide();
			}
		}
	}

	private void onSelectShirt(GameObject shirt)
	{
		// The shirt number comes from the "Shirt<n>" naming that Start and KitType also rely on.
		selectedShirtNum = int.Parse(shirt.name.Substring(5));
		// Inactive sprites are included so that index 2, the VIP second part, is found while it is
		// hidden. Index 1 takes the shirt's part sprite.
		UISprite[] previewSprites = _smallShirt.GetComponentsInChildren<UISprite>(includeInactive: true);
		previewSprites[1].spriteName = "shirt_part_small_" + selectedShirtNum;
		if (selectedShirtNum >= GlobalVars.FirstVipShirtID)
		{
			previewSprites[2].spriteName = "shirt_part_small_" + selectedShirtNum + "_2";
		}
		previewSprites[2].gameObject.SetActive(selectedShirtNum >= GlobalVars.FirstVipShirtID);
		_thirdColorSp.gameObject.SetActive(selectedShirtNum >= GlobalVars.FirstVipShirtID);
		_controlsTable.Reposition();
		UpdateButtonState();
		// Dividing the position by the cell width gives the centred index. Every shirt more than
		// one step away is reset, because Update only rescales the two shirts nearest the centre.
		int centredIndex = Mathf.RoundToInt(shirt.transform.localPosition.x / _shirtsGrid.cellWidth);
		for (int i = 0; i < _shirtsList.Count; i++)
		{
			if (Mathf.Abs(centredIndex - i) > 1)
			{
				ResetScale(i);
			}
		}
	}

	public void UpdateButtonState()
	{
		// When the VIP level meets the kit's requirement, the need-VIP notice is hidden and the
		// dialog buttons are enabled. Otherwise the notice shows the required level as its sprite
		// name and the buttons are disabled.
		int requiredVipByKitType = Utils.GetRequiredVipByKitType(selectedShirtNum);
		if (Singleton<Globals>.Instance.State.VipRank.Level >= requiredVipByKitType)
		{
			_needVipContainer.SetActive(value: false);
			Dlg.ButtonsEnable = true;
			return;
		}
		_needVipContainer.SetActive(value: true);
		_vipSprite.spriteName = requiredVipByKitType.ToString();
		Dlg.ButtonsEnable = false;
	}

	private void SetScale(int index, float scale)
	{
		Vector3 localScale = _shirtsList[index].localScale;
		// x and y get the same scale, and z is left unchanged.
		localScale.y = (localScale.x = scale);
		_shirtsList[index].localScale = localScale;
	}

	private void ResetScale(int index)
	{
		SetScale(index, shirtScale);
	}

	/// <summary>
	/// SetColor reads _colorNum, so each setter points it at its own swatch for the call and then
	/// sets it back to -1.
	/// </summary>
	public Color PrimaryColor
	{
		get
		{
			return _colors[0];
		}
		set
		{
			_colorNum = 0;
			SetColor(value);
			_colorNum = -1;
		}
	}

	public Color SecondaryColor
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

	public Color ThirdColor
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

	public int KitType
	{
		get
		{
			return selectedShirtNum;
		}
		set
		{
			selectedShirtNum = value;
			// The shirt is looked up by name. If none matches, selectedShirtNum is still set but
			// nothing is centred. The spring is 300 stiffer for this one CenterOn call and is then
			// restored.
			Transform shirt = _shirtsGrid.transform.Find("Shirt" + selectedShirtNum);
			if (shirt != null)
			{
				_centerScript.springStrength += 300f;
				_centerScript.CenterOn(shirt);
				_centerScript.springStrength -= 300f;
			}
		}
	}

	public void OnGuestFormButtonClick()
	{
		// The current shirt type and all three colours are passed to FormCompare as one KitInfo.
		FormCompare.Show(new KitInfo
		{
			Type = KitType,
			PrimaryColor = PrimaryColor,
			SecondaryColor = SecondaryColor,
			ThirdColor = ThirdColor
		});
	}

	public void OnShirtClick()
	{
		// Clicks are ignored while the scroll view is disabled. Each accepted click disables it
		// for 0.3 s while the shirt is centred, then EnableShirtClick turns it back on.
		if (_scrollView.enabled)
		{
			_scrollView.enabled = false;
			_centerScript.CenterOn(UIEventTrigger.current.transform);
			StartCoroutine(EnableShirtClick());
		}
	}

	public IEnumerator EnableShirtClick()
	{
		yield return _shirtClickWait;
		_scrollView.enabled = true;
	}

	private void OnDestroy()
	{
		// Clear only runs if Start got as far as assigning the picker.
		if (cp != null)
		{
			cp.Clear();
		}
	}
}
