/*
 * Renders a player's avatar: shirt and decor colours, number, level badge, stamina, head, card and
 * injury icons, substitution arrows, rarity highlight and an optional fade overlay. Awake creates
 * the level badge as a child, and Type and Player both use it, so both must be set after Awake.
 * Assigning Player pushes the player to every part and resets substitution state. Event listeners
 * refresh the number and icons only when the event names the shown player.
 */
using UnityEngine;
using Selravex.UI;
using Selravex;
using Mobile11x11;
using selrizo;
using CallEventArgs = ExtentionBehaviour.CallEventArgs;

public class PlayerAvatar : MonoBehaviour {

	// Sub Types
	public enum eSubstType
	{
		NONE,
		IN,
		OUT
	}

	public enum eType
	{
		BIG,
		SMALL,
		PROMO
	}

	/// <summary>
	/// Overlay used for fading; the level badge is placed four depth steps below it.
	/// </summary>
	[SerializeField] protected SelravexUISprite _fadeForeground;
	public SelravexUILabel Num;
	public SelravexUISprite Shirt;
	public SelravexUISprite Decor;
	public SelravexUISprite Decor2;
	
	public PlayerStamina Stamina;
	public PlayerLevel Level { get { return _level; } }
	public PlayerHeadComposer HeadComposer;
	
	private PlayerLevel _level;
	
	public SelravexUISprite SubstOutArrow;
	public SelravexUISprite SubstInArrow;
	public SelravexUISprite InjuryIcon;
	public SelravexUISprite CardIcon;
	public SelravexUISprite Highlight;
	
	private static Color COLOR_GRAY = new Color32(225, 225, 225, 200);

	private Player _player;

	/// <summary>
	/// Gates SetFade and decides in the Player setter whether the overlay is computed or hidden, so
	/// it must be set before Player.
	/// </summary>
	private bool _isFadeable = false;
	
	private eType _type;
	private eSubstType _substType = eSubstType.NONE;
	private bool _isHighlightable = true;

	public bool IsFadeable {
		get {
			return _isFadeable;
		}
		set {
			_isFadeable = value;
		}
	}

	public bool IsHighlightable {
		get {
			return _isHighlightable;
		}
		set {
			_isHighlightable = value;
		}
	}

	/// <summary>
	/// BIG and SMALL only move and resize the level badge. PROMO hides the badge, number and
	/// stamina.
	/// </summary>
	public eType Type {
		set {
			_type = value;
			switch( _type ) {
			case eType.BIG:
				_level.transform.localPosition = new Vector3(22, -86);
				_level.Type = PlayerLevel.eType.BIG;
				break;
			case eType.SMALL:
				_level.transform.localPosition = new Vector3(10, -66);
				_level.Type = PlayerLevel.eType.SMALL;
				break;
			case eType.PROMO:
				_level.gameObject.SetActive(false);
				Num.gameObject.SetActive(false);
				Stamina.gameObject.SetActive(false);
				_isHighlightable = true;
				break;
			}
		} 
	}
	
	void Awake() {
		// Instantiates the level badge prefab under this object; every later use of _level depends
		// on it.
		_level = SelravexUtils.AddChild<PlayerLevel>(gameObject, GlobalVars.PlayerLevelPath);
		if(_fadeForeground != null)
			SelravexUtils.AdjustDepth(_level.gameObject, _fadeForeground.depth - 4, true);
		// Icon listeners are registered only when an injury icon is assigned.
		if(InjuryIcon != null) {
			EventManager.Instance.addEventListener(InGameEvent.PLAYER_HEALING_END, UpdateIcons);
			EventManager.Instance.addEventListener(InGameEvent.PLAYER_INJURY_TYPE_CHANGE, UpdateIcons);
		}
	}
	
	void Start() {
		if(Num != null) {
			EventManager.Instance.addEventListener(InGameEvent.PLAYER_NUMBER_CHANGED, OnNumberChanged);
		}
	}

	void OnDestroy() {
		EventManager.Instance.removeEventListener(InGameEvent.PLAYER_NUMBER_CHANGED, OnNumberChanged);
		EventManager.Instance.removeEventListener(InGameEvent.PLAYER_HEALING_END, UpdateIcons);
		EventManager.Instance.removeEventListener(InGameEvent.PLAYER_INJURY_TYPE_CHANGE, UpdateIcons);
	}
	
	/// <summary>
	/// On re-enable, the already assigned player is given back to the badge and the stamina bar.
	/// </summary>
	void OnEnable() {
		if(_player != null) {
		 	_level.Player = _player;
			if(Stamina != null) {
				Stamina.Player = _player;
			}
		}
	}
	
	public Player Player {
		get  {
			return _player;
		}
		// The player must be non-null, since its head, kit and number are read directly.
		set {
			_player = value;
			
			_level.Player = _player;
			if(Stamina != null) {
				Stamina.Player = _player;
			}
			HeadComposer.Head = _player.PlayerHead;
			SetKitInfo(_player.KitInfo);
			UpdateNumber();
			SubstType = eSubstType.NONE;

			if( _isFadeable ) {
				UpdateInCellFade();
			} else {
				if(_fadeForeground != null)
					_fadeForeground.gameObject.SetActive(false);
			}
			
			UpdateIcons();
			SetupRarity();
		}
	}

	/// <summary>
	/// A null argument means the shown player. A red card takes precedence over a yellow card, and
	/// the card icon stays hidden with neither. SubstOutArrow moves to y 50 when the player is
	/// injured and to y 116 otherwise.
	/// </summary>
	protected void UpdateIcons(CallEventArgs eventArgs = null) {
		Player player = eventArgs == null ? _player : (Player)eventArgs.Content;
		if(player == _player) {
			if(CardIcon != null) {
				bool cardIsVisible = _player.TempRedCards > 0;
				CardIcon.gameObject.SetActive(cardIsVisible);
				if(cardIsVisible) {
					CardIcon.spriteName = "builder_red_card";
				} else {
					bool cardIsVisible2 = _player.TempYellowCards > 0;
					if(cardIsVisible2) {
						CardIcon.spriteName = "builder_yellow_card";
						CardIcon.gameObject.SetActive(cardIsVisible2);
					}
				}
			}
			if(InjuryIcon != null) {
				InjuryIcon.gameObject.SetActive(_player.HasInjury);
				InjuryIcon.spriteName = _player.Injury == InjuryType.HEAVY ? "Injury_icon" : "Injury_light_icon";
				SubstOutArrow.transform.localPosition = new Vector3(SubstOutArrow.transform.localPosition.x, _player.HasInjury ? 50 : 116);
			} 
		}
	}

	/// <summary>
	/// REGULAR rarity hides the highlight, BLACK uses the gold silhouette, and any other rarity
	/// uses the plain one.
	/// </summary>
	protected virtual void SetupRarity() {
		if(Highlight != null) {
			if(_isHighlightable) {
				var rarity = Globals.Instance.Parms.RarityParams.GetPlayerRarityById(_player.RarityId);
				if(rarity.Rarity != eRarity.REGULAR) {
					if(rarity.Rarity == eRarity.BLACK) {
						Highlight.spriteName = "silhouette_gold_head";
					} else {
						Highlight.spriteName = "silhouette_head";
					}
					Highlight.gameObject.SetActive(true);
				} else {
					Highlight.gameObject.SetActive(false);
				}
			} else {
				Highlight.gameObject.SetActive(false);
			}
		}
	}
	
	/// <summary>
	/// Does nothing when the avatar is not fadeable.
	/// </summary>
	public void SetFade(bool isFade, Color32 clr) {
		if(! _isFadeable)
			return;
		_fadeForeground.gameObject.SetActive(isFade);
		_fadeForeground.color = clr;
	}
	
	public void SetFade(bool isFade) {
		SetFade(isFade, new Color32(225, 225, 225, 200));
	}

	public eSubstType SubstType {
		get  {
			return _substType;
		}
		// Setting the opposite direction cancels: OUT followed by IN, or IN followed by OUT, ends
		// as NONE. The OUT arrow stays hidden for an injured player.
		set {
			switch(value) {
			case eSubstType.NONE:
				if(SubstOutArrow != null) {
					SubstOutArrow.gameObject.SetActive(false);
					SubstInArrow.gameObject.SetActive(false);
				}
				break;
			case eSubstType.IN:
				if(_substType == eSubstType.OUT) {
					// The recursive call stores NONE; returning skips storing the requested value.
					SubstType = eSubstType.NONE;
					return;
				}
				SubstOutArrow.gameObject.SetActive(false);
				SubstInArrow.gameObject.SetActive(true);
				break;
			case eSubstType.OUT:
				if(_substType == eSubstType.IN) {
					SubstType = eSubstType.NONE;
					return;
				}
				SubstOutArrow.gameObject.SetActive(! _player.HasInjury);
				SubstInArrow.gameObject.SetActive(false);
				break;
			}
			_substType = value;
		}
	}
	
	private void UpdateNumber() {
		if(Num != null) {
			Num.text = _player.Number.ToString();
		}
	}
	
	protected void OnNumberChanged(CallEventArgs callEventArgs)
	{
		if(_player == callEventArgs.Content) {
			UpdateNumber();
		}
	}
	
	/// <summary>
	/// Outfield kits take RGB from the kit and keep each sprite's own alpha. Decor sprites named
	/// "shirt_part_" plus the kit type, and that name with "_2", are shown only if the atlas
	/// contains them. Goalkeepers get a fixed orange shirt, grey decor, and a black number with a
	/// white outline.
	/// </summary>
	public void SetKitInfo(KitInfo kit) {
		if(_player.Position != Library11x11.Positions.GK) {
			Shirt.color = new Color(kit.PrimaryColor.r, kit.PrimaryColor.g, kit.PrimaryColor.b, Shirt.alpha);
			string spriteName = "shirt_part_" + kit.Type;
			if(Decor.atlas.GetSprite(spriteName) != null) {
				Decor.spriteName = spriteName;
				Decor.gameObject.SetActive(true);
				Decor.color = new Color(kit.SecondaryColor.r, kit.SecondaryColor.g, kit.SecondaryColor.b, Decor.alpha);
			} else {
				Decor.gameObject.SetActive(false);
			}
			if(Decor2.atlas.GetSprite(spriteName + "_2") != null) {
				Decor2.spriteName = spriteName + "_2";
				Decor2.gameObject.SetActive(true);
				Decor2.color = new Color(kit.ThirdColor.r, kit.ThirdColor.g, kit.ThirdColor.b, Decor2.alpha);
			} else {
				Decor2.gameObject.SetActive(false);
			}
			if(Num != null) {
				Num.color = kit.GetShirtNumberColor();
				Color c = kit.GetShirtOutlineColor();
				c.a = 0.6f;
				Num.effectColor = c;
			}
		} else {
			// Goal kit!
			Decor2.gameObject.SetActive(false);
			Shirt.color = new Color(1f, 0.57f, 0, Shirt.alpha);
			Decor.spriteName = "shirt_part_" + "gk";
			Decor.color = new Color(0.5f, 0.5f, 0.5f, Decor.alpha);
			if(Num != null) {
				Num.color = Color.black;
				Num.effectColor = new Color(1f, 1f, 1f, 0.6f);
			}
		}
	}
	
	/// <summary>
	/// False fades with the default grey regardless of cards or injury.
	/// </summary>
	public void ShirtInCell(bool value) {
		if(value)
			UpdateInCellFade();
		else
			SetFade(true);
	}

	/// <summary>
	/// An injury ban tints the avatar reddish (240, 182, 182, alpha 200) and overrides the red card
	/// grey; with neither, the fade is cleared.
	/// </summary>
	public void UpdateInCellFade() {
		if(_player.TempRedCards > 0 || _player.NotAllowedOnFieldByInjury) {
			SetFade(true, _player.NotAllowedOnFieldByInjury ? new Color32(225 + 15, 225 - 43, 225 - 43, 200) : new Color32(225, 225, 225, 200));
		} else {
			SetFade(false);
		}
	}

	/// <summary>
	/// Nulling the field lets the Stamina null checks elsewhere skip the destroyed bar.
	/// </summary>
	public void RemoveStaminaBar() {
		Destroy(Stamina.gameObject);
		Stamina = null;
	}
}
