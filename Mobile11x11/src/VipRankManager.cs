/*
 * Tracks the player's VIP rank from a running count of bought boosters. Each VipRankParm, parsed
 * from YAML, holds a level's threshold and bonuses. Adding boosters recomputes the level and the
 * next threshold for progress, then raises rank events.
 */
using UnityEngine;
using Mobile11x11;


public class VipRankParm 
{
	public VipRankParm(Selravex.Yaml.Mapping data)
	{	
		// int.Parse throws on anything that is not a plain integer; the XpBonus key fills
		// ExpBonus.
		Level = int.Parse(data.GetText("Lvl").ToString());
		Threshold = int.Parse(data.GetText("Threshold").ToString());
		MoneyBonus = int.Parse(data.GetText("MoneyBonus").ToString());
		ExpBonus = int.Parse(data.GetText("XpBonus").ToString());
		RatingBonus = int.Parse(data.GetText("RatingBonus").ToString());
		BonusSlots = int.Parse(data.GetText("BonusSlots").ToString());
	}

	public int Level { get; private set; }
	public int Threshold { get; private set; }
	public int ExpBonus { get; private set; }
	public int MoneyBonus { get; private set; }
	public int RatingBonus { get; private set; }
	public int BonusSlots { get; private set; }
}

public class VipRanks
{
	protected long _boughtBoosters = 0;
	protected int _level = 0;
	protected long _progressEnd = 0;
	protected VipRankParm _currentVipRankParm = null;
	
	public event System.Action onAddBooster;
	
	public VipRanks() {	}
	
	public int Level 
	{ 
		get { return _level; }
		set 
		{ 
			_level = value; 
			// A level with no matching parm leaves money and slots at 0 and both factors at 1.
			_currentVipRankParm = Globals.Instance.Parms.VipRankParams.Find(delegate(VipRankParm vr){ return vr.Level == _level; });
		} 
	}
	public long CurrentCountBooster 
	{ 
		get { return _boughtBoosters; }
		set { _boughtBoosters = value; } 
	}
	public long ProgressEndValue { get { return _progressEnd; } }

	public int MoneyBonus {	get { return _currentVipRankParm != null ? _currentVipRankParm.MoneyBonus : 0; } }
	public int BonusSlots {	get { return _currentVipRankParm != null ? _currentVipRankParm.BonusSlots : 0; } }
	/// <summary>
	/// Turns a percentage into a factor: an ExpBonus of 25 gives 1.25.
	/// </summary>
	public float ExpBonusFactor { get { return _currentVipRankParm != null ? 1f + (_currentVipRankParm.ExpBonus / 100f) : 1.0f; } }
	public float PVPBonusFactor { get { return _currentVipRankParm != null ? 1f + (_currentVipRankParm.RatingBonus / 100f) : 1.0f; } }
	
	public int ProgressEndValueForLevel(int level)
	{
		// Reads by list position, clamped to the last entry, so it assumes entries are stored in
		// level order.
		int ind = Mathf.Min(level + 1, Globals.Instance.Parms.VipRankParams.Count - 1);
		return Globals.Instance.Parms.VipRankParams[ind].Threshold;
	}

	protected void UpdateInfo(bool init)
	{
		int lelOld = _level;

		// Walks the parms in list order, assuming rising thresholds. With thresholds 0, 10 and 50
		// for levels 0, 1 and 2, and 20 boosters, level 1 is set, then 50 is missed and the level
		// becomes 2 - 1 = 1.
		foreach(var _bl in Globals.Instance.Parms.VipRankParams)
		{
			int b = _bl.Threshold;
			if (CurrentCountBooster >= b)
			{
				Level = _bl.Level;
			}
			else
			{
				Level = _bl.Level - 1;
				break;
			}
		}

		// The level-change event is suppressed during Init.
		if ((lelOld != _level) && !init)
		{
			EventManager.Instance.callEvent(InGameEvent.VIP_LEVEL_CHANGE);
		}

		var nextRank = Globals.Instance.Parms.VipRankParams.Find(delegate(VipRankParm a){ return a.Level == Level + 1; });
		if(nextRank != null)
		{
			_progressEnd = nextRank.Threshold;
		}
		else
		{
			// At the top level the progress end is the current level's own threshold.
			_progressEnd = Globals.Instance.Parms.VipRankParams.Find(delegate(VipRankParm a){ return a.Level == Level; }).Threshold;
		}
	}
	
	/// <summary>
	/// Float division, so a zero end value gives infinity or NaN rather than an exception.
	/// </summary>
	public float Progress { get { return (float)CurrentCountBooster / ProgressEndValue; } }

	public void Init(selrizo.ClubInfo clubInfo)
	{
		CurrentCountBooster = 0;
		AddBoosters(clubInfo.vip_boosters, true);
		// The saved level overrides the computed one, while the progress end stays computed.
		Level = clubInfo.vip_level;
	}

	public void AddBoosters(long cnt, bool init = false)
	{
		CurrentCountBooster += cnt;
		UpdateInfo(init);
		if (onAddBooster != null)
		{
			onAddBooster();
		}
		// Both notifications fire on every call, including the one made by Init.
		EventManager.Instance.callEvent(InGameEvent.VIP_RANK_CHANGE, this);
	}
	
	public override string ToString() {
		return string.Format ("Level {0} Boosters {1} Booster to Level {2}", Level, CurrentCountBooster, ProgressEndValue);
	}
}
