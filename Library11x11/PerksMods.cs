using System.Collections.Generic;

namespace Library11x11
{
	public partial class Generator
	{
		/// <summary>
		/// A footballer's perks in a match: each perk's pair holds First = owned and Second = fired
		/// at this moment; the skill bonuses that owned perks give are summed per skill.
		/// </summary>
		private partial class PerksMods
		{
			private readonly Footballer _footballer;
			private readonly System.Random _random;
			private readonly List<Pair<Skill, double>> _skillsMods = new List<Pair<Skill, double>>();

			private readonly Pair<bool, bool> _penaltist = new Pair<bool, bool>(false, false);
			private readonly Pair<bool, bool> _cornerMaster = new Pair<bool, bool>(false, false);
			private readonly Pair<bool, bool> _freekickMaster = new Pair<bool, bool>(false, false);
			private readonly Pair<bool, bool> _terribleShot = new Pair<bool, bool>(false, false);
			private readonly Pair<bool, bool> _playmaker = new Pair<bool, bool>(false, false);
			private readonly Pair<bool, bool> _targetMan = new Pair<bool, bool>(false, false);
			private readonly Pair<bool, bool> _dribblerMaster = new Pair<bool, bool>(false, false);
			private readonly Pair<bool, bool> _interceptorMaster = new Pair<bool, bool>(false, false);
			private readonly Pair<bool, bool> _tacklingMaster = new Pair<bool, bool>(false, false);
			private readonly Pair<bool, bool> _struggleMaster = new Pair<bool, bool>(false, false);
			private readonly Pair<bool, bool> _header = new Pair<bool, bool>(false, false);
			private readonly Pair<bool, bool> _sprinter = new Pair<bool, bool>(false, false);
			private readonly Pair<bool, bool> _GK_OneOnOneMaster = new Pair<bool, bool>(false, false);
			private readonly Pair<bool, bool> _GK_PenaltyMaster = new Pair<bool, bool>(false, false);
			private readonly Pair<bool, bool> _GK_CornerMaster = new Pair<bool, bool>(false, false);
			private readonly Pair<bool, bool> _GK_FreekickMaster = new Pair<bool, bool>(false, false);
			private readonly Pair<bool, bool> _GK_KickFromGoalLMaster = new Pair<bool, bool>(false, false);
			private readonly Pair<bool, bool> _GK_JumpMaster = new Pair<bool, bool>(false, false);

			public PerksMods(Footballer footballer, System.Random random)
			{
				_footballer = footballer;
				_random = random;

				// Every skill gets an entry first: the init_ methods add into the stored pairs.
				foreach (Skill skill in System.Enum.GetValues(typeof(Skill)))
					_skillsMods.Add(new Pair<Skill, double>(skill, 0.0));

				init_SetPieces();
				init_TargetMan();
				init_DribblerMaster();
				init_InterceptorMaster();
				init_TacklingMaster();
				init_StruggleMaster();
				init_Header();
				init_Sprinter();
				init_GK_OneOneOneMaster();
				init_GK_PenaltyMaster();
				init_GK_CornerMaster();
				init_GK_FreekickMaster();
				init_GK_KickFromGoalMaster();
				init_GK_JumpMaster();
			}

			/// <summary>
			/// The set-piece and shot perks give no skill bonus: they act only when they fire, at
			/// the kick they are made for.
			/// </summary>
			private void init_SetPieces()
			{
				_penaltist.First = _footballer.ContainsPerk(Perk.PENALTIST);
				_cornerMaster.First = _footballer.ContainsPerk(Perk.CORNER_MASTER);
				_freekickMaster.First = _footballer.ContainsPerk(Perk.FREEKICK_MASTER);
				_terribleShot.First = _footballer.ContainsPerk(Perk.TERRIBLE_SHOT);
				_playmaker.First = _footballer.ContainsPerk(Perk.PLAYMAKER);
			}

			/// <summary>The mean bonus over the footballer's own skills.</summary>
			public double AverageSkillMod
			{
				get
				{
					List<Pair<Skill, int>> skills = _footballer.getSkillsList();
					if (skills.Count == 0) return 0;
					double sum = 0;
					foreach (Pair<Skill, int> s in skills) sum += getSkillMod(s.First);
					return sum / skills.Count;
				}
			}
		}
	}
}
