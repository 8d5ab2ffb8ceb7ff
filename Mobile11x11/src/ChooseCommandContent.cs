/*
 * Builds the team name and country picker. Start picks a country from the device region and, when
 * a Google Play Games user is signed in, fills in a default name. It then fills a grid with a
 * button for each selectable country, sorted by localized name. Each button stores its country ID
 * as its object name, and OnCountryInDropClick parses that name back to update the shown flag and
 * country name. OnChange keeps the name capitalized and within its limit, and a global press hook
 * closes the open list. A dialog reads the result through GetCommandName and CurrentCountryID.
 */
using System;
using System.Collections.Generic;
using Mobile11x11;
using Selravex.UI;
using UnityEngine;

public class ChooseCommandContent : MonoBehaviour
{
	[SerializeField]
	private SelravexUIInput _nameInput;

	/// <summary>
	/// This is the ID of the chosen country, starting at 129, the same value Start falls back to
	/// for unlisted regions. If SetDefaultName is false, whatever value is here before Start is
	/// kept.
	/// </summary>
	[NonSerializedAttribute]
	public int CurrentCountryID = 129;

	[SerializeField]
	private GameObject _countryPrefab;

	[SerializeField]
	private GameObject _dropContent;

	[SerializeField]
	private UISprite _dropOn;

	[SerializeField]
	private UISprite _dropOff;

	[SerializeField]
	private Flag _flag;

	[SerializeField]
	private SelravexUILabel _countryName;

	[SerializeField]
	private UIGrid _grid;

	[SerializeField]
	private SelravexUIScrollView _scrollView;

	/// <summary>
	/// This holds the last name value that was under the limit, which OnChange restores when the
	/// input reaches characterLimit.
	/// </summary>
	private string _savedText = string.Empty;

	/// <summary>
	/// When true, Start replaces CurrentCountryID with a region-based ID and may prefill the name.
	/// </summary>
	[NonSerializedAttribute]
	public bool SetDefaultName = true;

	[NonSerializedAttribute]
	public bool ShowKeyboardOnStart = true;

	private List<Country> _countryList;

	private void Awake()
	{
		_nameInput.isSelected = false;
	}

	private void Start()
	{
		// The limit is one above TeamInputLimit, so reaching characterLimit in OnChange means one
		// character too many was typed. For example, TeamInputLimit 20 gives a limit of 21, and
		// typing the 21st character triggers the error path.
		_nameInput.characterLimit = Singleton<InternalSettings>.Instance.TeamInputLimit + 1;
		if (SetDefaultName)
		{
			string region = PreciseLocale.GetRegion();
			// Region codes map to fixed country IDs, and several regions can share one ID. Any
			// unlisted region, including an empty one, gets 129.
			switch (region)
			{
			case "GB":
				CurrentCountryID = 48;
				break;
			case "AR":
				CurrentCountryID = 6;
				break;
			case "BY":
				CurrentCountryID = 15;
				break;
			case "BR":
				CurrentCountryID = 23;
				break;
			case "CA":
				CurrentCountryID = 31;
				break;
			case "CN":
			case "KP":
			case "TW":
				CurrentCountryID = 34;
				break;
			case "FR":
				CurrentCountryID = 53;
				break;
			case "DE":
				CurrentCountryID = 57;
				break;
			case "IT":
				CurrentCountryID = 73;
				break;
			case "JP":
				CurrentCountryID = 76;
				break;
			case "PT":
				CurrentCountryID = 125;
				break;
			case "ES":
				CurrentCountryID = 144;
				break;
			case "UA":
				CurrentCountryID = 164;
				break;
			case "US":
				CurrentCountryID = 166;
				break;
			case "SE":
				CurrentCountryID = 149;
				break;
			case "KR":
				CurrentCountryID = 143;
				break;
			case "BE":
				CurrentCountryID = 16;
				break;
			case "TR":
				CurrentCountryID = 160;
				break;
			case "QA":
				CurrentCountryID = 127;
				break;
			case "AE":
				CurrentCountryID = 162;
				break;
			default:
				CurrentCountryID = 129;
				break;
			}
			// The name is only prefilled for an authenticated Play Games user; otherwise the input
			// keeps its current value.
			if (GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated())
			{
				_nameInput.value = GooglePlayGames.PlayGamesPlatform.Instance.GetUserDisplayName();
			}
		}
		EventDelegate.Add(_nameInput.onChange, OnChange);
		_flag.CountryID = CurrentCountryID;
		// The list and the "open" sprite are switched off so the dropdown starts closed.
		_dropContent.SetActive(value: false);
		_dropOn.gameObject.SetActive(value: false);
		_countryList = Singleton<Globals>.Instance.Parms.Countries.CountriesList;
		// Sort reorders the shared Countries list in place, by localized name using the default
		// string comparison.
		_countryList.Sort((Country x, Country y) => x.GetLocalizedName().CompareTo(y.GetLocalizedName()));
		// The list stays active while buttons are added and the grid and scroll view are laid out.
		// It is hidden again afterwards.
		_dropContent.SetActive(value: true);
		foreach (Country country in _countryList)
		{
			if (country.UserCanSelect)
			{
				GameObject gameObject = NGUITools.AddChild(_grid.gameObject, _countryPrefab);
				UIButton button = gameObject.GetComponent<UIButton>();
				// The object name carries the country ID, which OnCountryInDropClick turns back
				// into an int through UIButton.current.name.
				button.name = country.Id.ToString();
				EventDelegate.Add(button.onClick, OnCountryInDropClick);
				gameObject.GetComponentInChildren<SelravexUILabel>().text = country.GetLocalizedName();
				Flag flag = gameObject.GetComponentInChildren<Flag>();
				flag.CountryID = country.Id;
				// Only the name alias is set here, since _flag already got CurrentCountryID. A
				// current country that users cannot select still shows its flag but gets no name
				// alias.
				if (country.Id == CurrentCountryID)
				{
					_countryName.Alias = country.Alias;
				}
			}
		}
		_grid.Reposition();
		_scrollView.ResetPosition();
		_dropContent.SetActive(value: false);
		// This hooks every UI press. OnDestroy removes the same method from the static delegate.
		UICamera.onPress = (UICamera.BoolDelegate)Delegate.Combine(UICamera.onPress, new UICamera.BoolDelegate(OnAnyPress));
	}

	/// <summary>
	/// This toggles the list and plays the click sound. Both arrow sprites follow the new
	/// activeSelf, so exactly one of them is shown.
	/// </summary>
	public void OnCountryClick()
	{
		MonoBehaviourSingleton<SoundManager>.Instance.PlayFX(GlobalVars.SoundButtonClick);
		_dropContent.SetActive(!_dropContent.activeSelf);
		_dropOff.gameObject.SetActive(!_dropContent.activeSelf);
		_dropOn.gameObject.SetActive(_dropContent.activeSelf);
	}

	private void OnCountryInDropClick()
	{
		// The list is open whenever one of its buttons is clicked, so this call closes it.
		OnCountryClick();
		CurrentCountryID = Convert.ToInt32(UIButton.current.name);
		Country country = _countryList.Find((Country x) => x.Id == CurrentCountryID);
		_countryName.Alias = country.Alias;
		_flag.CountryID = CurrentCountryID;
	}

	/// <summary>
	/// The input is trimmed in place, so the field also shows the trimmed text. Null comes back
	/// instead of an empty string when nothing is left.
	/// </summary>
	public string GetCommandName()
	{
		_nameInput.value = _nameInput.value.Trim();
		if (_nameInput.value.Length > 0)
		{
			return _nameInput.value;
		}
		return null;
	}

	private void OnChange()
	{
		// Leading spaces and percent signs are stripped, then the first character is upper-cased.
		// For example, " %abc" becomes "Abc".
		_nameInput.value = _nameInput.value.TrimStart(' ', '%');
		if (_nameInput.value.Length > 0)
		{
			_nameInput.value = _nameInput.value[0].ToString().ToUpper() + _nameInput.value.Substring(1);
		}
		// At the limit, the last text that was under the limit is restored. If there is none, the
		// last character is cut. Focus is then dropped from the input.
		if (_nameInput.value.Length == _nameInput.characterLimit)
		{
			if (_savedText.Length > 0)
			{
				_nameInput.value = _savedText;
			}
			else
			{
				_nameInput.value = _nameInput.value.Substring(0, _nameInput.value.Length - 1);
			}
			_nameInput.RemoveFocus();
			// The error dialog is only mounted when no other mount is in progress.
			if (!UIRoot11x11.MountingInProcess)
			{
				DialogButton dialogButton = Utils.CreateDialogButton();
				dialogButton.Type = ButtonType.DialogGreen;
				dialogButton.Label.Alias = "ok";
				DialogButton[] buttons = new DialogButton[1]
				{
					dialogButton
				};
				MessageDialog messageDialog = SelravexUIRoot.Instance.Mount<MessageDialog>("message_dialog");
				messageDialog.Title = "error";
				messageDialog.Label.Alias = "command_name_too_long";
				messageDialog.AddButtons(buttons);
			}
		}
		else
		{
			// Each edit under the limit becomes the fallback for the next overflow.
			_savedText = _nameInput.value;
		}
	}

	private void OnAnyPress(GameObject go, bool state)
	{
		// Only a press-down closes the open list. Presses on objects tagged "Click" leave it open.
		if (state && _dropContent.activeSelf && !go.CompareTag("Click"))
		{
			OnCountryClick();
		}
	}

	private void OnDestroy()
	{
		UICamera.onPress = (UICamera.BoolDelegate)Delegate.Remove(UICamera.onPress, new UICamera.BoolDelegate(OnAnyPress));
	}

	/// <summary>
	/// This returns the input's local y lowered by its widget height. For example, y 100 and height
	/// 60 give 40.
	/// </summary>
	public float GetNameInputPosY()
	{
		return _nameInput.transform.localPosition.y - (float)_nameInput.GetComponent<UIWidget>().height;
	}
}
