/*
 * Shows a country flag by passing a player's CountryID, or any id given to SetId, to the
 * serialized Flag.
 */
using UnityEngine;
using Selravex.UI;
using Mobile11x11;

public class PlayerFlag : MonoBehaviour {

	[SerializeField]
	private Flag flag;
	
	public SelravexUISprite FlagSprite { get { return flag.FlagSprite; } }
	
	private Player _player;
	
	public Player Player {
		get  {
			return _player;
		}
		set {
			_player = value;
			SetId(_player.CountryID);
		}
	}
	
	public void SetId(int id) {
		flag.CountryID = id;
	}
}
