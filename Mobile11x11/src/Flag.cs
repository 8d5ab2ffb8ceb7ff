/*
 * Shows the flag sprite for a country ID, falling back to "flag_0" when the atlas has no matching
 * sprite. On press it plays a click sound and, if hints are enabled, shows a header hint with the
 * country alias.
 */
using UnityEngine;
using Mobile11x11;

[RequireComponent(typeof(Selravex.UI.SelravexUISprite))]
public class Flag : MonoBehaviour
{
	Selravex.UI.SelravexUISprite _sprite;
	BoxCollider            _collider;
	int _countryID;

	HeaderHint             _hint;
	public bool HintInverseY;

    [SerializeField] bool  _showingHint = true;
	public bool ShowingHint
	{
		get
		{
			return _showingHint;
		}

		set
		{
			_showingHint = value;
			if(_collider != null)
			{
				_collider.enabled = _showingHint;
			}
		}
	}

	void Awake()
	{
		Init();
	}

	void Init()
	{
		// Init runs only once. FlagSprite and CountryID call it so they work even before Awake. An
		// existing BoxCollider is kept as it is, while a newly added one is sized to the sprite.
		if(_sprite == null)
		{
			_sprite = GetComponent<Selravex.UI.SelravexUISprite>();
			_sprite.spriteName = "flag_0";

			_collider = GetComponent<BoxCollider>();
			if(_collider == null)
			{
				_collider = gameObject.AddComponent<BoxCollider>();
				_collider.size = _sprite.localSize;
				_collider.enabled = ShowingHint;
			}
		}
	}


	public Selravex.UI.SelravexUISprite FlagSprite
	{
		get {
			Init();
			return _sprite;
		}
	}

	public int CountryID
	{
		get {
			return _countryID;
		}
		set
		{
			Init();
			_countryID = value;
			// For example, ID 42 tries "flag_42" and falls back to "flag_0" if the atlas has no
			// such sprite.
			_sprite.spriteName = "flag_" + value;
			if (_sprite.GetAtlasSprite() == null)
            {
				_sprite.spriteName = "flag_0";
			}
		}
	}

	void OnPress(bool isPressed)
	{
		if(isPressed)
		{
			PlaySound();

			if (ShowingHint)
			{
				ShowHint();
			}
		}
	}

	void PlaySound()
	{
		SoundManager.Instance.PlayFX(GlobalVars.SoundButtonClick, false);
	}

	HeaderHint ShowHint()
	{
		UIWidget widget = GetComponent<UIWidget>();

		int offset = 0;
		// For left-pivoted sprites the hint is shifted right by half the sprite width, so a width
		// of 40 gives an offset of 20.
		if(widget.pivot == UIWidget.Pivot.Left || widget.pivot == UIWidget.Pivot.BottomLeft || widget.pivot == UIWidget.Pivot.TopLeft)
		{
			offset = _sprite.width / 2;
		}

		var country = Globals.Instance.Parms.Countries.GetCountryById(_countryID);
		HeaderHint hint = Utils.AddHeaderHint( country != null ? country.Alias : string.Empty,
				                              this.gameObject, new Vector3(offset, 0), true);

		if(HintInverseY)
			hint.InverseY(true);

		return hint;
	}

	void OnDestroy()
	{
		if(_hint != null)
		{
			_hint.Clear();
		}
	}
}
