using System.Collections.Generic;

namespace Library11x11
{
	/// <summary>
	/// A footballer as the generator sees him: number, places, stamina (0..100), skills and perks.
	/// The client's Player derives from it.
	/// </summary>
	public class Footballer
	{
		public static readonly Skill[] GoalkeeperSkills = { Skill.ONE_ON_ONE, Skill.REACTION, Skill.GK_TECHNICAL, Skill.POSITIONING, Skill.ATHLETICISM };
		public static readonly Skill[] FieldSkills = { Skill.TACKLING, Skill.PASSING, Skill.SHOOTING, Skill.DRIBBLING, Skill.ATHLETICISM };

		protected int _number;
		protected Positions _position;
		protected Positions _combination;
		protected Positions _currentPositionOnField;
		protected int _stamina;
		protected List<Pair<Skill, int>> _skillsList = new List<Pair<Skill, int>>();
		protected List<Pair<Perk, int>> _perks = new List<Pair<Perk, int>>();

		/// <summary>Starts with the skills of a goalkeeper or of a field player, each at 1, and full stamina.</summary>
		public Footballer(bool goalkeeper)
		{
			_position = goalkeeper ? Positions.GK : Positions.NONE;
			_stamina = 100;
			foreach (Skill s in goalkeeper ? GoalkeeperSkills : FieldSkills)
				_skillsList.Add(new Pair<Skill, int>(s, 1));
		}

		public virtual int Number { get { return _number; } set { _number = value; } }
		public virtual Positions Position { get { return _position; } set { _position = value; } }
		public virtual Positions CurrentPositionOnField { get { return _currentPositionOnField; } set { _currentPositionOnField = value; } }
		public virtual int Stamina { get { return _stamina; } set { _stamina = value; } }
		public Positions CombinationPosition { get { return _combination; } set { _combination = value; } }
		public TeamType TeamType { get; set; }

		public List<Pair<Perk, int>> Perks { get { return _perks; } set { _perks = value; } }
		public List<Pair<Skill, int>> Skills { get { return _skillsList; } set { _skillsList = value; } }

		public List<Pair<Skill, int>> getSkillsList()
		{
			return _skillsList;
		}

		/// <summary>0 when the footballer lacks the skill.</summary>
		public int getSkill(Skill skill)
		{
			Pair<Skill, int> p = _skillsList.Find(s => s.First == skill);
			return p == null ? 0 : p.Second;
		}

		public void setSkill(Skill skill, int value)
		{
			Pair<Skill, int> p = _skillsList.Find(s => s.First == skill);
			if (p == null) _skillsList.Add(new Pair<Skill, int>(skill, value));
			else p.Second = value;
		}

		public int SummarySkill
		{
			get
			{
				int sum = 0;
				foreach (Pair<Skill, int> s in _skillsList) sum += s.Second;
				return sum;
			}
		}

		public int SummaryPerksLevel
		{
			get
			{
				int sum = 0;
				foreach (Pair<Perk, int> p in _perks) sum += p.Second;
				return sum;
			}
		}

		public double getAverageSkill()
		{
			return _skillsList.Count == 0 ? 0 : (double)SummarySkill / _skillsList.Count;
		}

		public bool ContainsPerk(Perk perk)
		{
			return _perks.Exists(p => p.First == perk);
		}

		/// <summary>0 when the footballer lacks the perk.</summary>
		public int getPerkLevel(Perk perk)
		{
			Pair<Perk, int> p = _perks.Find(s => s.First == perk);
			return p == null ? 0 : p.Second;
		}

		/// <summary>
		/// The summary skill the footballer brings to a place: whole on his own place or his
		/// combination, less the off-place penalty of each skill elsewhere (as in the match), and
		/// nothing for a field player in goal or a goalkeeper outside it.
		/// </summary>
		public int getPowerOnPosition(Positions pos)
		{
			Positions primary = Library11x11.Position.GetPrimaryPosition(pos);
			if ((primary == Positions.GK) != (Library11x11.Position.GetPrimaryPosition(_position) == Positions.GK))
				return 0;
			if (primary == Library11x11.Position.GetPrimaryPosition(_position) || primary == Library11x11.Position.GetPrimaryPosition(_combination))
				return SummarySkill;
			int power = 0;
			foreach (Pair<Skill, int> s in _skillsList) power += s.Second > Configuration.OffPositionPenalty ? s.Second - Configuration.OffPositionPenalty : 1;
			return power;
		}
	}

	/// <summary>Helpers on Positions values.</summary>
	public static class Position
	{
		/// <summary>The single place of a slot, e.g. DC of "DC, slot 1 of 2".</summary>
		public static Positions GetPrimaryPosition(Positions pos)
		{
			return (Positions)((int)pos & 0xFFFF);
		}

		/// <summary>Slot i of n of a place, laid out as selrizo.Position's composite members (CD_1_2 = DC | 1 &lt;&lt; 16 | 2 &lt;&lt; 20).</summary>
		public static Positions Generate(Positions pos, int i, int n)
		{
			return (Positions)(((int)GetPrimaryPosition(pos)) | (i << 16) | (n << 20));
		}
	}
}
