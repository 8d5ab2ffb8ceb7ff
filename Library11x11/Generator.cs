/*
 * Holds the perk side of a footballer's match modifiers, keeping a pair for each perk: First says
 * the footballer has the perk, and Second says it is active right now. The init_ methods set First
 * for perks the footballer has and add level-scaled bonuses to matching entries of _skillsMods.
 * getSkillMod returns those bonuses to callers such as FootballerOnField.getCurrentSkill. During
 * play, the tryActive_ methods roll activation for held perks, and deactivePerk clears only the
 * active flag. Bonuses are added with +=, so perks that touch the same skill add up.
 */
using System.Diagnostics.Contracts;
using System.Linq;
using System.Xml.Schema;

namespace Library11x11
{
	public partial class Generator
	{
		private partial class PerksMods
		{
			/// <summary>
			/// Adds three quarters of the perk level to passing, dribbling, shooting and
			/// athleticism; level 4 gives +3 to each. Every skill looked up with Find needs an
			/// entry in _skillsMods.
			/// </summary>
			private void init_TargetMan()
			{
				if (_footballer.ContainsPerk(Perk.TARGET_MAN))
				{
					_targetMan.First = true;

					double mod = _footballer.getPerkLevel(Perk.TARGET_MAN) * 3d / 4d;
					Pair<Skill, double> s;

					s = _skillsMods.Find(s1 => s1.First == Skill.PASSING);
					s.Second += mod;

					s = _skillsMods.Find(s1 => s1.First == Skill.DRIBBLING);
					s.Second += mod;

					s = _skillsMods.Find(s1 => s1.First == Skill.SHOOTING);
					s.Second += mod;

					s = _skillsMods.Find(s1 => s1.First == Skill.ATHLETICISM);
					s.Second += mod;
				}
			}

			/// <summary>
			/// Adds one and a half times the level to dribbling and athleticism; level 3 gives +4.5
			/// to both.
			/// </summary>
			private void init_DribblerMaster()
			{
				if (_footballer.ContainsPerk(Perk.DRIBBLE_MASTER))
				{
					_dribblerMaster.First = true;

					double mod = _footballer.getPerkLevel(Perk.DRIBBLE_MASTER) * 3d / 2d;
					Pair<Skill, double> s;

					s = _skillsMods.Find(s1 => s1.First == Skill.DRIBBLING);
					s.Second += mod;

					s = _skillsMods.Find(s1 => s1.First == Skill.ATHLETICISM);
					s.Second += mod;
				}
			}

			/// <summary>
			/// Adds the plain perk level to passing, tackling and athleticism.
			/// </summary>
			private void init_InterceptorMaster()
			{
				if (_footballer.ContainsPerk(Perk.INTERCEPTOR_MASTER))
				{
					_interceptorMaster.First = true;

					double mod = _footballer.getPerkLevel(Perk.INTERCEPTOR_MASTER);
					Pair<Skill, double> s;

					s = _skillsMods.Find(s1 => s1.First == Skill.PASSING);
					s.Second += mod;

					s = _skillsMods.Find(s1 => s1.First == Skill.TACKLING);
					s.Second += mod;

					s = _skillsMods.Find(s1 => s1.First == Skill.ATHLETICISM);
					s.Second += mod;
				}
			}

			/// <summary>
			/// Uses the same skills and scale as the interceptor perk, so a footballer holding both
			/// gets twice the level on passing, tackling and athleticism.
			/// </summary>
			private void init_TacklingMaster()
			{
				if (_footballer.ContainsPerk(Perk.TACKLING_MASTER))
				{
					_tacklingMaster.First = true;

					double mod = _footballer.getPerkLevel(Perk.TACKLING_MASTER);
					Pair<Skill, double> s;

					s = _skillsMods.Find(s1 => s1.First == Skill.PASSING);
					s.Second += mod;

					s = _skillsMods.Find(s1 => s1.First == Skill.TACKLING);
					s.Second += mod;

					s = _skillsMods.Find(s1 => s1.First == Skill.ATHLETICISM);
					s.Second += mod;
				}
			}

			/// <summary>
			/// Gives the same bonus as the target-man perk; with both perks at level 4, passing,
			/// dribbling, shooting and athleticism each get +6.
			/// </summary>
			private void init_StruggleMaster()
			{
				if (_footballer.ContainsPerk(Perk.STRUGGLE_MASTER))
				{
					_struggleMaster.First = true;

					double mod = _footballer.getPerkLevel(Perk.STRUGGLE_MASTER) * 3d / 4d;
					Pair<Skill, double> s;

					s = _skillsMods.Find(s1 => s1.First == Skill.PASSING);
					s.Second += mod;

					s = _skillsMods.Find(s1 => s1.First == Skill.DRIBBLING);
					s.Second += mod;

					s = _skillsMods.Find(s1 => s1.First == Skill.SHOOTING);
					s.Second += mod;

					s = _skillsMods.Find(s1 => s1.First == Skill.ATHLETICISM);
					s.Second += mod;
				}
			}

			/// <summary>
			/// Adds the level to dribbling, shooting and athleticism.
			/// </summary>
			private void init_Header()
			{
				if (_footballer.ContainsPerk(Perk.HEADER))
				{
					_header.First = true;

					double mod = _footballer.getPerkLevel(Perk.HEADER);
					Pair<Skill, double> s;

					s = _skillsMods.Find(s1 => s1.First == Skill.DRIBBLING);
					s.Second += mod;

					s = _skillsMods.Find(s1 => s1.First == Skill.SHOOTING);
					s.Second += mod;

					s = _skillsMods.Find(s1 => s1.First == Skill.ATHLETICISM);
					s.Second += mod;
				}
			}

			/// <summary>
			/// Adds 1.5 times the level to passing and dribbling only, not athleticism; the same
			/// level also shifts the odds in tryActive_Sprinter.
			/// </summary>
			private void init_Sprinter()
			{
				if (_footballer.ContainsPerk(Perk.SPRINTER))
				{
					_sprinter.First = true;

					double mod = _footballer.getPerkLevel(Perk.SPRINTER) * 3d / 2d;
					Pair<Skill, double> s;

					s = _skillsMods.Find(s1 => s1.First == Skill.PASSING);
					s.Second += mod;

					s = _skillsMods.Find(s1 => s1.First == Skill.DRIBBLING);
					s.Second += mod;
				}
			}

			/// <summary>
			/// Each goalkeeper perk adds three fifths of its level to one-on-one, goalkeeper
			/// technique, reaction, positioning and athleticism; level 5 gives +3 to all five.
			/// </summary>
			private void init_GK_OneOneOneMaster()
			{
				if (_footballer.ContainsPerk(Perk.GK_ONE_ON_ONE_MASTER))
				{
					_GK_OneOnOneMaster.First = true;

					double mod = _footballer.getPerkLevel(Perk.GK_ONE_ON_ONE_MASTER) * 3d / 5d;
					Pair<Skill, double> s;

					s = _skillsMods.Find(s1 => s1.First == Skill.ONE_ON_ONE);
					s.Second += mod;

					s = _skillsMods.Find(s1 => s1.First == Skill.GK_TECHNICAL);
					s.Second += mod;

					s = _skillsMods.Find(s1 => s1.First == Skill.REACTION);
					s.Second += mod;

					s = _skillsMods.Find(s1 => s1.First == Skill.POSITIONING);
					s.Second += mod;

					s = _skillsMods.Find(s1 => s1.First == Skill.ATHLETICISM);
					s.Second += mod;
				}
			}

			/// <summary>
			/// Same five skills and 3/5 scale as the other goalkeeper perks; holding two of them
			/// doubles the bonus.
			/// </summary>
			private void init_GK_PenaltyMaster()
			{
				if (_footballer.ContainsPerk(Perk.GK_PENALTY_MASTER))
				{
					_GK_PenaltyMaster.First = true;

					double mod = _footballer.getPerkLevel(Perk.GK_PENALTY_MASTER) * 3d / 5d;
					Pair<Skill, double> s;

					s = _skillsMods.Find(s1 => s1.First == Skill.ONE_ON_ONE);
					s.Second += mod;

					s = _skillsMods.Find(s1 => s1.First == Skill.GK_TECHNICAL);
					s.Second += mod;

					s = _skillsMods.Find(s1 => s1.First == Skill.REACTION);
					s.Second += mod;

					s = _skillsMods.Find(s1 => s1.First == Skill.POSITIONING);
					s.Second += mod;

					s = _skillsMods.Find(s1 => s1.First == Skill.ATHLETICISM);
					s.Second += mod;
				}
			}

			/// <summary>
			/// Identical bonus to the other goalkeeper perks; only the flag it sets differs.
			/// </summary>
			private void init_GK_CornerMaster()
			{
				if (_footballer.ContainsPerk(Perk.GK_CORNER_MASTER))
				{
					_GK_CornerMaster.First = true;

					double mod = _footballer.getPerkLevel(Perk.GK_CORNER_MASTER) * 3d / 5d;
					Pair<Skill, double> s;

					s = _skillsMods.Find(s1 => s1.First == Skill.ONE_ON_ONE);
					s.Second += mod;

					s = _skillsMods.Find(s1 => s1.First == Skill.GK_TECHNICAL);
					s.Second += mod;

					s = _skillsMods.Find(s1 => s1.First == Skill.REACTION);
					s.Second += mod;

					s = _skillsMods.Find(s1 => s1.First == Skill.POSITIONING);
					s.Second += mod;

					s = _skillsMods.Find(s1 => s1.First == Skill.ATHLETICISM);
					s.Second += mod;
				}
			}

			/// <summary>
			/// Identical goalkeeper bonus again, here marking the free-kick flag.
			/// </summary>
			private void init_GK_FreekickMaster()
			{
				if (_footballer.ContainsPerk(Perk.GK_FREEKICK_MASTER))
				{
					_GK_FreekickMaster.First = true;

					double mod = _footballer.getPerkLevel(Perk.GK_FREEKICK_MASTER) * 3d / 5d;
					Pair<Skill, double> s;

					s = _skillsMods.Find(s1 => s1.First == Skill.ONE_ON_ONE);
					s.Second += mod;

					s = _skillsMods.Find(s1 => s1.First == Skill.GK_TECHNICAL);
					s.Second += mod;

					s = _skillsMods.Find(s1 => s1.First == Skill.REACTION);
					s.Second += mod;

					s = _skillsMods.Find(s1 => s1.First == Skill.POSITIONING);
					s.Second += mod;

					s = _skillsMods.Find(s1 => s1.First == Skill.ATHLETICISM);
					s.Second += mod;
				}
			}

			private void init_GK_KickFromGoalMaster()
			{
				if (_footballer.ContainsPerk(Perk.GK_KICK_FROM_GOAL_MASTER))
				{
					// The flag for this perk is _GK_KickFromGoalLMaster, the field that
					// ContainsPerk and tryActive_GK_KickFromGoalMaster read.
					_GK_KickFromGoalLMaster.First = true;

					double mod = _footballer.getPerkLevel(Perk.GK_KICK_FROM_GOAL_MASTER) * 3d / 5d;
					Pair<Skill, double> s;

					s = _skillsMods.Find(s1 => s1.First == Skill.ONE_ON_ONE);
					s.Second += mod;

					s = _skillsMods.Find(s1 => s1.First == Skill.GK_TECHNICAL);
					s.Second += mod;

					s = _skillsMods.Find(s1 => s1.First == Skill.REACTION);
					s.Second += mod;

					s = _skillsMods.Find(s1 => s1.First == Skill.POSITIONING);
					s.Second += mod;

					s = _skillsMods.Find(s1 => s1.First == Skill.ATHLETICISM);
					s.Second += mod;
				}
			}

			private void init_GK_JumpMaster()
			{
				if (_footballer.ContainsPerk(Perk.GK_JUMP_MASTER))
				{
					_GK_JumpMaster.First = true;

					// Level times 3/5, as for every goalkeeper perk; level 2 gives +1.2.
					double mod = _footballer.getPerkLevel(Perk.GK_JUMP_MASTER) * 3d / 5d;
					Pair<Skill, double> s;

					s = _skillsMods.Find(s1 => s1.First == Skill.ONE_ON_ONE);
					s.Second += mod;

					s = _skillsMods.Find(s1 => s1.First == Skill.GK_TECHNICAL);
					s.Second += mod;

					s = _skillsMods.Find(s1 => s1.First == Skill.REACTION);
					s.Second += mod;

					s = _skillsMods.Find(s1 => s1.First == Skill.POSITIONING);
					s.Second += mod;

					s = _skillsMods.Find(s1 => s1.First == Skill.ATHLETICISM);
					s.Second += mod;
				}
			}

			/// <summary>
			/// Reports whether the footballer holds the perk, using the First flags set by the init
			/// methods; perks not listed return false.
			/// </summary>
			public bool ContainsPerk(Perk perk)
			{
				switch (perk)
				{
					case Perk.PENALTIST: return _penaltist.First;
					case Perk.CORNER_MASTER: return _cornerMaster.First;
					case Perk.FREEKICK_MASTER: return _freekickMaster.First;
					case Perk.TERRIBLE_SHOT: return _terribleShot.First;
					case Perk.PLAYMAKER: return _playmaker.First;
					case Perk.TARGET_MAN: return _targetMan.First;
					case Perk.DRIBBLE_MASTER: return _dribblerMaster.First;
					case Perk.INTERCEPTOR_MASTER: return _interceptorMaster.First;
					case Perk.TACKLING_MASTER: return _tacklingMaster.First;
					case Perk.STRUGGLE_MASTER: return _struggleMaster.First;
					case Perk.HEADER: return _header.First;
					case Perk.SPRINTER: return _sprinter.First;

					case Perk.GK_ONE_ON_ONE_MASTER: return _GK_OneOnOneMaster.First;
					case Perk.GK_PENALTY_MASTER: return _GK_PenaltyMaster.First;
					case Perk.GK_CORNER_MASTER: return _GK_CornerMaster.First;
					case Perk.GK_FREEKICK_MASTER: return _GK_FreekickMaster.First;
					case Perk.GK_KICK_FROM_GOAL_MASTER: return _GK_KickFromGoalLMaster.First;
					case Perk.GK_JUMP_MASTER: return _GK_JumpMaster.First;

					default: return false;
				}
			}

			/// <summary>
			/// Reads the Second flag, which the tryActive_ methods write and deactivePerk clears;
			/// perks not listed return false.
			/// </summary>
			public bool isPerkActive(Perk perk)
			{
				switch (perk)
				{
					case Perk.PENALTIST: return _penaltist.Second;
					case Perk.CORNER_MASTER: return _cornerMaster.Second;
					case Perk.FREEKICK_MASTER: return _freekickMaster.Second;
					case Perk.TERRIBLE_SHOT: return _terribleShot.Second;
					case Perk.PLAYMAKER: return _playmaker.Second;
					case Perk.TARGET_MAN: return _targetMan.Second;
					case Perk.DRIBBLE_MASTER: return _dribblerMaster.Second;
					case Perk.INTERCEPTOR_MASTER: return _interceptorMaster.Second;
					case Perk.TACKLING_MASTER: return _tacklingMaster.Second;
					case Perk.STRUGGLE_MASTER: return _struggleMaster.Second;
					case Perk.HEADER: return _header.Second;
					case Perk.SPRINTER: return _sprinter.Second;

					case Perk.GK_ONE_ON_ONE_MASTER: return _GK_OneOnOneMaster.Second;
					case Perk.GK_PENALTY_MASTER: return _GK_PenaltyMaster.Second;
					case Perk.GK_CORNER_MASTER: return _GK_CornerMaster.Second;
					case Perk.GK_FREEKICK_MASTER: return _GK_FreekickMaster.Second;
					case Perk.GK_KICK_FROM_GOAL_MASTER: return _GK_KickFromGoalLMaster.Second;
					case Perk.GK_JUMP_MASTER: return _GK_JumpMaster.Second;

					default: return false;
				}
			}

			/// <summary>
			/// Clears only the active flag, so the perk stays held and a later tryActive_ call can
			/// switch it on again. Perks not listed are ignored.
			/// </summary>
			public void deactivePerk(Perk perk)
			{
				switch (perk)
				{
					case Perk.PENALTIST: _penaltist.Second = false; break;
					case Perk.CORNER_MASTER: _cornerMaster.Second = false; break;
					case Perk.FREEKICK_MASTER: _freekickMaster.Second = false; break;
					case Perk.TERRIBLE_SHOT: _terribleShot.Second = false; break;
					case Perk.PLAYMAKER: _playmaker.Second = false; break;
					case Perk.TARGET_MAN: _targetMan.Second = false; break;
					case Perk.DRIBBLE_MASTER: _dribblerMaster.Second = false; break;
					case Perk.INTERCEPTOR_MASTER: _interceptorMaster.Second = false; break;
					case Perk.TACKLING_MASTER: _tacklingMaster.Second = false; break;
					case Perk.STRUGGLE_MASTER: _struggleMaster.Second = false; break;
					case Perk.HEADER: _header.Second = false; break;
					case Perk.SPRINTER: _sprinter.Second = false; break;

					case Perk.GK_ONE_ON_ONE_MASTER: _GK_OneOnOneMaster.Second = false; break;
					case Perk.GK_PENALTY_MASTER: _GK_PenaltyMaster.Second = false; break;
					case Perk.GK_CORNER_MASTER: _GK_CornerMaster.Second = false; break;
					case Perk.GK_FREEKICK_MASTER: _GK_FreekickMaster.Second = false; break;
					case Perk.GK_KICK_FROM_GOAL_MASTER: _GK_KickFromGoalLMaster.Second = false; break;
					case Perk.GK_JUMP_MASTER: _GK_JumpMaster.Second = false; break;
				}
			}

			/// <summary>
			/// Returns the bonus of the first entry for the skill, or 0 when none exists; the init
			/// methods built these values up.
			/// </summary>
			public double getSkillMod(Skill skill)
			{
				foreach (Pair<Skill, double> s in _skillsMods)
					if (s.First == skill) return s.Second;
				return 0.0;
			}

			/// <summary>
			/// A held perk turns active when _random.Next(value) returns 0, which for a uniform
			/// draw from 0 to value-1 is a 1 in value chance; for example, 4 gives 25%. A failed
			/// roll also clears an earlier activation. For a perk that is not held, Second is left
			/// unchanged and returned.
			/// </summary>
			public bool tryActive_Penaltist(int value)
			{
				if (_penaltist.First)
					_penaltist.Second = (_random.Next(value) == 0);

				return _penaltist.Second;
			}

			/// <summary>
			/// Same roll as the penalty perk, applied to the corner flag.
			/// </summary>
			public bool tryActive_CornerMaster(int value)
			{
				if (_cornerMaster.First)
					_cornerMaster.Second = (_random.Next(value) == 0);

				return _cornerMaster.Second;
			}

			/// <summary>
			/// Same 1 in value roll, applied to the free-kick flag.
			/// </summary>
			public bool tryActive_FreekickMaster(int value)
			{
				if (_freekickMaster.First)
					_freekickMaster.Second = (_random.Next(value) == 0);

				return _freekickMaster.Second;
			}

			/// <summary>
			/// Same roll; success here marks the shot perk as active.
			/// </summary>
			public bool tryActive_TerribleShot(int value)
			{
				if (_terribleShot.First)
					_terribleShot.Second = (_random.Next(value) == 0);

				return _terribleShot.Second;
			}

			/// <summary>
			/// Same roll, applied to the playmaker flag.
			/// </summary>
			public bool tryActive_Playmaker(int value)
			{
				if (_playmaker.First)
					_playmaker.Second = (_random.Next(value) == 0);

				return _playmaker.Second;
			}

			/// <summary>
			/// Same roll; the skill bonus from init_TargetMan applies whether or not this succeeds.
			/// </summary>
			public bool tryActive_TargetMan(int value)
			{
				if (_targetMan.First)
					_targetMan.Second = (_random.Next(value) == 0);

				return _targetMan.Second;
			}

			/// <summary>
			/// Same roll, applied to the dribbling flag.
			/// </summary>
			public bool tryActive_DribblerMaster(int value)
			{
				if (_dribblerMaster.First)
					_dribblerMaster.Second = (_random.Next(value) == 0);

				return _dribblerMaster.Second;
			}

			/// <summary>
			/// Same roll, applied to the interceptor flag.
			/// </summary>
			public bool tryActive_InterceptorMaster(int value)
			{
				if (_interceptorMaster.First)
					_interceptorMaster.Second = (_random.Next(value) == 0);

				return _interceptorMaster.Second;
			}

			/// <summary>
			/// Same roll, applied to the tackling flag.
			/// </summary>
			public bool tryActive_TacklingMaster(int value)
			{
				if (_tacklingMaster.First)
					_tacklingMaster.Second = (_random.Next(value) == 0);

				return _tacklingMaster.Second;
			}

			/// <summary>
			/// Same roll, applied to the struggle flag.
			/// </summary>
			public bool tryActive_StruggleMaster(int value)
			{
				if (_struggleMaster.First)
					_struggleMaster.Second = (_random.Next(value) == 0);

				return _struggleMaster.Second;
			}

			/// <summary>
			/// Same roll, applied to the header flag.
			/// </summary>
			public bool tryActive_Header(int value)
			{
				if (_header.First)
					_header.Second = (_random.Next(value) == 0);

				return _header.Second;
			}

			public bool tryActive_Sprinter(int value)
			{
				if (_sprinter.First)
				{
					// The range grows by 3 minus the level: with value 10, level 1 rolls 1 in 12
					// and level 3 rolls 1 in 10, so a higher level activates more often.
					value = value + 3 - _footballer.getPerkLevel(Perk.SPRINTER);
					_sprinter.Second = (_random.Next(value) == 0);
				}

				return _sprinter.Second;
			}

			//Goalkeeper

			public bool tryActive_GK_OneOnOneMaster(int value)
			{
				// Goalkeeper perks use the same 1 in value roll as the outfield ones, each on its
				// own flag.
				if (_GK_OneOnOneMaster.First)
					_GK_OneOnOneMaster.Second = (_random.Next(value) == 0);

				return _GK_OneOnOneMaster.Second;
			}

			public bool tryActive_GK_PenaltyMaster(int value)
			{
				if (_GK_PenaltyMaster.First)
					_GK_PenaltyMaster.Second = (_random.Next(value) == 0);

				return _GK_PenaltyMaster.Second;
			}

			public bool tryActive_GK_CornerMaster(int value)
			{
				if (_GK_CornerMaster.First)
					_GK_CornerMaster.Second = (_random.Next(value) == 0);

				return _GK_CornerMaster.Second;
			}

			public bool tryActive_GK_FreekickMaster(int value)
			{
				if (_GK_FreekickMaster.First)
					_GK_FreekickMaster.Second = (_random.Next(value) == 0);

				return _GK_FreekickMaster.Second;
			}

			public bool tryActive_GK_KickFromGoalMaster(int value)
			{
				if (_GK_KickFromGoalLMaster.First)
					_GK_KickFromGoalLMaster.Second = (_random.Next(value) == 0);

				return _GK_KickFromGoalLMaster.Second;
			}

			public bool tryActive_GK_JumpMaster(int value)
			{
				if (_GK_JumpMaster.First)
					_GK_JumpMaster.Second = (_random.Next(value) == 0);

				return _GK_JumpMaster.Second;
			}

		}
	}
}
