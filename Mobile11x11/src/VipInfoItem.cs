/*
 * Fills one VIP level's panel: an optional status line, a header row, and one row for each bonus
 * text that localization defines for the level.
 */
using UnityEngine;
using Selravex;
using Selravex.UI;
using Mobile11x11;

public class VipInfoItem : MonoBehaviour {
	[SerializeField] private SelravexUILabel _infoLabel;
	[SerializeField] private SelravexUIScrollView _scrollView;
	[SerializeField] private UIWidget _scrollViewMover;
	[SerializeField] private UIGrid _grid;
	
	public UIWidget ScrollViewMover {
		get { return _scrollViewMover; }
	}
	
	/// <summary>
	/// vipLevel is compared against the player's current rank to choose between the reached text
	/// and the still-locked text.
	/// </summary>
	public void Init(int vipLevel) {
		if (_infoLabel != null) {
			if (vipLevel <= Globals.Instance.State.VipRank.Level) {
				_infoLabel.Alias = "vip_bonus_desc2";
				_infoLabel.Format(vipLevel);
			}
			else {
				_infoLabel.Alias = "vip_bonus_desc";
				// The locked text shows how much is still needed: the level's Threshold minus the
				// player's CurrentCountBooster.
				int nextThreshold = Globals.Instance.Parms.VipRankParams.Find(a => a.Level == vipLevel).Threshold;
				_infoLabel.Format(vipLevel, nextThreshold - Globals.Instance.State.VipRank.CurrentCountBooster);
			}
		}
		
		VipBonusRow row = SelravexUtils.AddChild<VipBonusRow>(_grid.gameObject, GlobalVars.VipBonusRowPath);
		row.Label.Alias = "vip_sign";
		row.Label.Format(vipLevel);
		
		// Probes keys 1 to 99 and does not stop at gaps, so a level may define "vip_3_info_1" and
		// "vip_3_info_4" only.
		for (int i = 1; i < 100; ++i) {
			var text = GetBonusText(vipLevel, i);
			if (!string.IsNullOrEmpty(text)) {
				row = SelravexUtils.AddChild<VipBonusRow>(_grid.gameObject, GlobalVars.VipBonusRowPath);
				row.Label.Alias = text;
			}
		}
	}
	
	/// <summary>
	/// Returns the localization key itself when it exists, or null when it does not. Init skips the
	/// null and empty cases.
	/// </summary>
	public string GetBonusText(int vipLevel, int bonusNum) {
		string text = "vip_" + vipLevel.ToString() + "_info_" + bonusNum.ToString();
		if (Localization.Contains(text))
			return text;
		return null;
	}
}
