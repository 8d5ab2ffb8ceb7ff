/*
 * Keeps a team's replay data (kit, country, name, squad, VIP and manager levels and the top-11
 * value) and moves it between TeamInfo, a binary stream and back. Each squad member goes through
 * FootballerForReplay, whose serialized record is nested inside the team record. Serialize and the
 * stream constructor must agree on field order, including the conditional third kit color.
 */
using System.Collections.Generic;
using System.IO;
using Mobile11x11;
using UnityEngine;
using Library11x11;

namespace ViewerReplay
{
	public class TeamForReplay
	{
		private int _countryId;
		private string _teamName;
		private List<FootballerForReplay> _playerTeam;
		private KitInfo _kit;
		private int _matchTop11;

		public TeamForReplay(TeamInfo info)
		{
			_kit = info.Kit;
			_kit.Type = info.Kit.Type;
			_countryId = info.CountryID;
			_teamName = info.Name;
			_matchTop11 = info.LastTimeTop11;
			VipLevel = info.VipLevel;
			ManagerLevel = info.ManagerLevel;
			_playerTeam = new List<FootballerForReplay>();
			foreach (Player p in info.TeamList)
			{
				_playerTeam.Add(new FootballerForReplay(p));
			}
		}

		/// <summary>
		/// Takes VIP level and manager level from GameState
		/// </summary>
		public TeamForReplay(TeamInfo info, GameState state) : this(info)
		{
			// This runs after the chained constructor, so these state values replace the VIP and
			// manager levels copied from info.
			this.VipLevel = state.VipRank.Level;
			this.ManagerLevel = state.ManagerLevel;
			
		}

		public TeamForReplay(BinaryReader br)
		{
			_kit = new KitInfo();
			_kit.Type = br.ReadInt32();
			// Each color is stored as three Singles; alpha is not written and is restored as 1.
			_kit.PrimaryColor = new Color(br.ReadSingle(), br.ReadSingle(), br.ReadSingle(), 1);
			_kit.SecondaryColor = new Color(br.ReadSingle(), br.ReadSingle(), br.ReadSingle(), 1);
			// A third color exists in the stream only for kit types at or above
			// GlobalVars.FirstVipShirtID, and this check must match the one in Serialize or every
			// later field shifts.
			if (_kit.Type >= GlobalVars.FirstVipShirtID)
			{
				_kit.ThirdColor = new Color(br.ReadSingle(), br.ReadSingle(), br.ReadSingle(), 1);
			}
			_countryId = br.ReadInt32();
			_teamName = br.ReadString();
			int count = br.ReadInt32();
			_playerTeam = new List<FootballerForReplay>();
			for (int i = 0; i < count; i++)
			{
				_playerTeam.Add(new FootballerForReplay(br));
			}
			// These three values come after the squad, so a reader must consume all nested
			// footballer records before reaching them.
			VipLevel = br.ReadInt32();
			ManagerLevel = br.ReadInt32();
			_matchTop11 = br.ReadInt32();
		}

		public int CountryId
		{
			get { return _countryId; }
		}

		public string TeamName
		{
			get { return _teamName; }
		}

		public List<FootballerForReplay> PlayerTeam
		{
			get { return _playerTeam; }
		}

		public KitInfo KitInfo
		{
			get { return _kit; }
		}

		public int VipLevel
		{
			get;
			private set;
		}

		public int ManagerLevel
		{
			get;
			private set;
		}

		public int MatchTop11
		{
			get
			{
				return _matchTop11;
			}
		}

		public void Serialize(BinaryWriter bw)
		{
			bw.Write(_kit.Type);
			bw.Write(_kit.PrimaryColor.r);
			bw.Write(_kit.PrimaryColor.g);
			bw.Write(_kit.PrimaryColor.b);
			bw.Write(_kit.SecondaryColor.r);
			bw.Write(_kit.SecondaryColor.g);
			bw.Write(_kit.SecondaryColor.b);
			if (_kit.Type >= GlobalVars.FirstVipShirtID)
			{
				bw.Write(_kit.ThirdColor.r);
				bw.Write(_kit.ThirdColor.g);
				bw.Write(_kit.ThirdColor.b);
			}
			bw.Write(_countryId);
			bw.Write(_teamName);
			bw.Write(_playerTeam.Count);
			foreach (FootballerForReplay a in _playerTeam)
			{
				a.Serialize(bw);
			}
			bw.Write(VipLevel);
			bw.Write(ManagerLevel);
			bw.Write(_matchTop11);
		}

		/// <summary>
		/// Carries over kit, country, name, squad and top-11 value but not VipLevel or
		/// ManagerLevel; squad members are rebuilt through FootballerForReplay.Convert.
		/// </summary>
		public TeamInfo Convert()
		{
			TeamInfo info = new TeamInfo();
			info.Kit = _kit;
			info.CountryID = _countryId;
			info.Name = _teamName;
			info.TeamList = new PlayerList();
			foreach (FootballerForReplay pl in _playerTeam)
			{
				info.TeamList.Add(pl.Convert());
			}
			info.LastTimeTop11 = _matchTop11;
			return info;
		}
	}
}
