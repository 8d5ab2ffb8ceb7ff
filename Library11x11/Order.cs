using System.Collections.Generic;

namespace Library11x11
{
	/// <summary>A team's tactic: the general plan, the attacking style and the tackling style.</summary>
	public class Tactic
	{
		public GeneralTactic GeneralTactic { get; set; }
		public AttackStyle AttackStyle { get; set; }
		public TacklingStyle TacklingStyle { get; set; }
		public byte Attack { get { return (byte)AttackStyle; } }

		public Tactic(GeneralTactic general, AttackStyle attack, TacklingStyle tackling)
		{
			GeneralTactic = general;
			AttackStyle = attack;
			TacklingStyle = tackling;
		}

		public Tactic(Tactic other) : this(other.GeneralTactic, other.AttackStyle, other.TacklingStyle) { }
	}

	/// <summary>One side's order for a period: line-up, bench, substitutions made at the break, set-piece takers and tactic.</summary>
	public class Order
	{
		public TeamType TeamType { get; set; }
		public List<Footballer> FirstTeam { get; set; }
		public List<Footballer> Substitutes { get; set; }
		/// <summary>Pairs of (goes off, comes on).</summary>
		public List<Pair<Footballer, Footballer>> SubstitutionsInHalfTime { get; set; }
		public Footballer LeftFreekick { get; set; }
		public Footballer RightFreekick { get; set; }
		public Footballer LeftCorner { get; set; }
		public Footballer RightCorner { get; set; }
		public List<Footballer> PenaltyList { get; set; }
		public Tactic Tactic { get; set; }

		public Order(TeamType teamType)
		{
			TeamType = teamType;
			FirstTeam = new List<Footballer>();
			Substitutes = new List<Footballer>();
			SubstitutionsInHalfTime = new List<Pair<Footballer, Footballer>>();
			PenaltyList = new List<Footballer>();
			Tactic = new Tactic(GeneralTactic.GT_NORMAL, AttackStyle.AS_NORMAL, TacklingStyle.TACKLE_NORMAL);
		}
	}

	/// <summary>
	/// Both orders of a match and the seed of the next period. It is kept across the periods of a
	/// match, and remembers the cautions and dismissals of the periods already generated.
	/// </summary>
	public class MatchOrder
	{
		public Order OrderHome { get; set; }
		public Order OrderGuest { get; set; }
		public int Seed { get; set; }
		public MatchType MatchType { get; set; }

		internal readonly HashSet<Footballer> cautioned = new HashSet<Footballer>();
		internal readonly HashSet<Footballer> sentOff = new HashSet<Footballer>();

		public MatchOrder(Order home, Order guest, int seed, MatchType matchType)
		{
			OrderHome = home;
			OrderGuest = guest;
			Seed = seed;
			MatchType = matchType;
		}
	}
}
