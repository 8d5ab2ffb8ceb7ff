/*
 * Lists a player's perks as icons in an NGUI grid, rebuilt when Player is assigned or when a perk
 * event names the same player. Type must be set before Player, because it picks the cell size and
 * icon prefab.
 */
using UnityEngine;
using Mobile11x11;
using System.Collections.Generic;
using selrizo;
using CallEventArgs = ExtentionBehaviour.CallEventArgs;

public class PlayerPerks : MonoBehaviour {

	public UIGrid Grid;

	public enum eType 
	{ 
		BIG,
		SMALL,
		SMALL2
	};

	public eType Type { get; set; }

	private Player _player;

	[System.NonSerialized] 
	public int AdjustDepth = int.MinValue;

	void Start() {
		EventManager.Instance.addEventListener(InGameEvent.PLAYER_PERK_RECIVED, UpdateData);
	}

	void OnDestroy() {
		EventManager.Instance.removeEventListener(InGameEvent.PLAYER_PERK_RECIVED, UpdateData);
	}

	public Player Player {
		get  {
			return _player;
		}
		set {
			_player = value;
			switch(Type) {
			case eType.BIG: 
				Grid.cellWidth = Grid.cellHeight = 104;
				break;
			case eType.SMALL: 
				Grid.cellWidth = Grid.cellHeight =72;
				break;
			case eType.SMALL2: 
				Grid.cellWidth = Grid.cellHeight =56;
				break;
			}
			// Passing _player as content makes the equality check in UpdateData pass.
			UpdateData(new CallEventArgs(21, _player, this));
		}
	}

	/// <summary>
	/// Destroys every existing icon, then adds one per perk pair, all at the same depth. SMALL2
	/// shrinks the small prefab to 52 inside 56-unit cells.
	/// </summary>
	private void UpdateData(CallEventArgs arg) {
		if(_player != arg.Content)
			return;
		foreach (Transform child in Grid.GetChildList()) {
			Grid.RemoveChild(child);
			NGUITools.Destroy(child.gameObject);
		}
		int dpth = AdjustDepth == int.MinValue ? NGUITools.CalculateNextDepth(transform.parent.gameObject) : AdjustDepth;
		foreach(Library11x11.Pair<Library11x11.Perk, int> kvpPerk in _player.Perks) {
			PerkIcon perk = null;
			switch(Type) {
				case eType.BIG:
					perk = Selravex.SelravexUtils.AddChild<PerkIcon>(Grid.gameObject, GlobalVars.PerkIconBigPath);
					break;
				case eType.SMALL:
					perk = Selravex.SelravexUtils.AddChild<PerkIcon>(Grid.gameObject, GlobalVars.PerkIconSmallPath);
					break;
				case eType.SMALL2:
					perk = Selravex.SelravexUtils.AddChild<PerkIcon>(Grid.gameObject, GlobalVars.PerkIconSmallPath);
					perk.Size = 52;
					break;
			}
			perk.SetPerk(kvpPerk);
			Selravex.SelravexUtils.AdjustDepth(perk.gameObject, dpth, true);
		}
		Grid.Reposition();
	}
	
	/// <summary>
	/// Applies the pivot to the grid and to each icon, then relays out the grid.
	/// </summary>
	public void SetPivot(UIWidget.Pivot p) {
		Grid.pivot = p;
		List<Transform> childList = Grid.GetChildList();
		foreach(var obj in childList) {
			obj.GetComponent<PerkIcon>().SetPivot(p);
		}
		Grid.Reposition();
	}
}
