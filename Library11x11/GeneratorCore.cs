using System.Collections.Generic;

namespace Library11x11
{
	/// <summary>
	/// The match generator: each period of a match is simulated from the two orders and the
	/// period's seed, so the same order and seed give the same record on every device.
	/// </summary>
	public partial class Generator
	{
		/// <summary>Tries of a steered period before the last one is taken as it is.</summary>
		public const int MAX_STEERED_TRIES = 40;

		private static bool _initialized;

		/// <summary>Prepares the generator's tables; called once at start, and again harmlessly.</summary>
		public static void init()
		{
			if (_initialized) return;
			// Builds the table of places before the first match rather than during it.
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(TeamLogic).TypeHandle);
			_initialized = true;
		}

		public static int getKeyFramesByRealSecond()
		{
			return Configuration.KEY_FRAMES_BY_REAL_SECOND;
		}

		/// <summary>
		/// A period whose result follows the balance of the sides: the period's outcome is drawn
		/// from Autobalance's chances for the two elevens' summary skills, and the play is
		/// steered toward it (more strongly on each new try) until a simulation reaches it.
		/// `matchStatSoFar` is the match's statistics before the period; the record's Stats
		/// follow on from it. With `onlyResult` no frames are kept.
		/// </summary>
		public static TimeRecord generateAutobalancedTime(MatchOrder order, TimeNumber number, Statistics matchStatSoFar, bool onlyResult)
		{
			init();
			if (number == TimeNumber.PENALTY_TIME) return generateShootout(order, matchStatSoFar, null, onlyResult);
			System.Random draw = new System.Random(order.Seed);
			OutcomeProbabilities p = Autobalance.getOutcomeProbabilities(summarySkill(order.OrderHome), summarySkill(order.OrderGuest), number);
			double u = draw.NextDouble();
			Steering steering = new Steering();
			steering.sign = u < p.winProbability ? 1 : u < p.winProbability + p.loseProbability ? -1 : 0;
			steering.baseDiff = matchStatSoFar == null ? 0 : matchStatSoFar.Scores.Home - matchStatSoFar.Scores.Guest;
			return generateSteered(order, number, matchStatSoFar, steering, 0.3, onlyResult);
		}

		/// <summary>
		/// A period after which the local side (home or guest, as `localIsHome` says) is ahead in
		/// the match when `localWins`, behind otherwise. Used where a win is required (tutorial,
		/// some world-tour stages).
		/// </summary>
		public static TimeRecord generateTutorialTimeWithWinner(MatchOrder order, TimeNumber number, bool localIsHome, Statistics matchStatSoFar, bool localWins, bool onlyResult)
		{
			init();
			Steering steering = new Steering();
			steering.sign = (localIsHome == localWins) ? 1 : -1;
			if (number == TimeNumber.PENALTY_TIME) return generateShootout(order, matchStatSoFar, steering, onlyResult);
			steering.baseDiff = 0;
			return generateSteered(order, number, matchStatSoFar, steering, 0.9, onlyResult);
		}

		private static TimeRecord generateSteered(MatchOrder order, TimeNumber number, Statistics before, Steering steering, double strength, bool onlyResult)
		{
			TimeRecord record = null;
			for (int attempt = 0; attempt < MAX_STEERED_TRIES; attempt++)
			{
				steering.strength = GMath.Min(1, strength + attempt * 0.05);
				// Dismissals, cautions and places of a try that is thrown away are forgotten: a substitute it brought on is on the bench again.
				HashSet<Footballer> cautioned = new HashSet<Footballer>(order.cautioned), sentOff = new HashSet<Footballer>(order.sentOff);
				Dictionary<Footballer, Positions> places = new Dictionary<Footballer, Positions>();
				foreach (List<Footballer> list in new[] { order.OrderHome.FirstTeam, order.OrderHome.Substitutes, order.OrderGuest.FirstTeam, order.OrderGuest.Substitutes })
					foreach (Footballer f in list) places[f] = f.CurrentPositionOnField;
				TimeGenerator generator = new TimeGenerator(order, number, before, attempt == 0 ? order.Seed : unchecked(order.Seed * 31 + attempt), steering, onlyResult);
				record = generator.run();
				if (steering.reached(generator.Scores)) break;
				order.cautioned.Clear();
				order.cautioned.UnionWith(cautioned);
				order.sentOff.Clear();
				order.sentOff.UnionWith(sentOff);
				foreach (KeyValuePair<Footballer, Positions> place in places) place.Key.CurrentPositionOnField = place.Value;
			}
			return record;
		}

		private static int summarySkill(Order order)
		{
			int sum = 0;
			foreach (Footballer f in order.FirstTeam) sum += f.SummarySkill;
			return sum;
		}

		#region Shoot-out

		public const int SHOOTOUT_KICKS = 5;
		public const int SHOOTOUT_KICK_TICKS = 45;

		/// <summary>
		/// The penalty shoot-out: five kicks a side in turn, then kick for kick until one side
		/// leads after equal kicks, stopping as soon as one side can no longer be caught. Kickers
		/// come from the penalty list, then by shooting skill, round and round.
		/// </summary>
		private static TimeRecord generateShootout(MatchOrder order, Statistics before, Steering steering, bool onlyResult)
		{
			System.Random rnd = new System.Random(order.Seed);
			PenaltyShootoutRecord record = new PenaltyShootoutRecord();
			List<Footballer> homeKickers = kickers(order, order.OrderHome), guestKickers = kickers(order, order.OrderGuest);
			Footballer homeKeeper = order.OrderHome.FirstTeam.Find(f => Position.GetPrimaryPosition(f.CurrentPositionOnField) == Positions.GK);
			Footballer guestKeeper = order.OrderGuest.FirstTeam.Find(f => Position.GetPrimaryPosition(f.CurrentPositionOnField) == Positions.GK);
			int home = 0, guest = 0, seconds = 0;
			List<AbstractGameEvent> events = new List<AbstractGameEvent>();
			GameEvent start = new GameEvent(GameEventType.StartTime);
			start.Minute = 121;
			events.Add(start);
			record.GameEvents.Add(start);
			for (int kick = 0; homeKickers.Count > 0 && guestKickers.Count > 0; kick++)
			{
				int round = kick / 2;
				bool homeKicks = kick % 2 == 0;
				// Kicks each side still has in the first five rounds, this one included.
				int homeLeft = System.Math.Max(SHOOTOUT_KICKS - round - (homeKicks ? 0 : 1), 0), guestLeft = System.Math.Max(SHOOTOUT_KICKS - round, 0);
				if (round >= SHOOTOUT_KICKS && homeKicks && home != guest) break;
				if (round < SHOOTOUT_KICKS && (home + homeLeft < guest || guest + guestLeft < home)) break;
				Footballer kicker = (homeKicks ? homeKickers : guestKickers)[round % (homeKicks ? homeKickers.Count : guestKickers.Count)];
				Footballer keeper = homeKicks ? guestKeeper : homeKeeper;
				double p = Geometry.clamp(0.75 + (kicker.getSkill(Skill.SHOOTING) - (keeper == null ? 0 : keeper.getSkill(Skill.REACTION))) * 0.01, 0.5, 0.92);
				if (kicker.ContainsPerk(Perk.PENALTIST)) p = GMath.Min(p + 0.05 * kicker.getPerkLevel(Perk.PENALTIST), 0.97);
				if (keeper != null && keeper.ContainsPerk(Perk.GK_PENALTY_MASTER)) p -= 0.04 * keeper.getPerkLevel(Perk.GK_PENALTY_MASTER);
				if (steering != null)
				{
					bool forLocal = (steering.sign > 0) == homeKicks;
					p = forLocal ? GMath.Max(p, 0.97) : GMath.Min(p, 0.15);
				}
				bool scored = rnd.NextDouble() < p;
				if (homeKicks) { record.homeTeamAttempts.Add(scored); if (scored) home++; }
				else { record.guestTeamAttempts.Add(scored); if (scored) guest++; }
				GameEvent e = new GameEvent(scored ? GameEventType.SHOOTOUT_GOAL : GameEventType.SHOOTOUT_MISS);
				e.Minute = 121;
				e.InitiatorTeam = homeKicks ? TeamType.HOME : TeamType.GUEST;
				e.FirstFootballer = kicker;
				e.SecondFootballer = keeper;
				e.FirstByte = (byte)home;
				e.SecondByte = (byte)guest;
				record.GameEvents.Add(e);
				for (int t = 0; t < SHOOTOUT_KICK_TICKS; t++)
				{
					if (t == 20) { events.Add(e); events.Add(new PlaySound(scored ? PlaySound.CROWD_GOAL : PlaySound.CROWD_OH)); }
					if (!onlyResult) record.Frames.Add(shootoutFrame(order, record, kicker, keeper, homeKicks, t, scored, t >= 20 ? home : home - (homeKicks && scored ? 1 : 0), t >= 20 ? guest : guest - (!homeKicks && scored ? 1 : 0), seconds, events));
					if (!onlyResult || t == 20) events = new List<AbstractGameEvent>();
					seconds++;
				}
			}
			GameEvent end = new GameEvent(GameEventType.TIME_OUT);
			end.Minute = 121;
			record.GameEvents.Add(end);
			if (!onlyResult && record.Frames.Count > 0) record.Frames[record.Frames.Count - 1].GameEvents.Add(end);
			Statistics s = before == null ? new Statistics() : new Statistics(before);
			record.Stats = s;
			foreach (Order o in new[] { order.OrderHome, order.OrderGuest })
				foreach (Footballer f in o.FirstTeam)
					record.FootballersStamina.Add(new Pair<Footballer, double>(f, f.Stamina));
			return record;
		}

		private static List<Footballer> kickers(MatchOrder match, Order order)
		{
			List<Footballer> list = new List<Footballer>();
			foreach (Footballer f in order.PenaltyList)
				if (f != null && order.FirstTeam.Contains(f) && !match.sentOff.Contains(f)) list.Add(f);
			List<Footballer> rest = order.FirstTeam.FindAll(f => !list.Contains(f) && !match.sentOff.Contains(f) && Position.GetPrimaryPosition(f.CurrentPositionOnField) != Positions.GK);
			rest.Sort((a, b) => b.getSkill(Skill.SHOOTING).CompareTo(a.getSkill(Skill.SHOOTING)));
			list.AddRange(rest);
			return list;
		}

		/// <summary>A frame of one kick: the teams at the centre circle, the kicker running up, the ball flying in or saved.</summary>
		private static PenaltyShootoutFrame shootoutFrame(MatchOrder order, PenaltyShootoutRecord record, Footballer kicker, Footballer keeper, bool homeKicks, int t, bool scored,
			int home, int guest, int seconds, List<AbstractGameEvent> events)
		{
			double goalX = Configuration.FIELD_LENGTH, midY = Configuration.FIELD_WIDTH / 2, spotX = goalX - Configuration.PENALTY_SPOT;
			PenaltyShootoutFrame frame = new PenaltyShootoutFrame();
			int i = 0;
			foreach (Order o in new[] { order.OrderHome, order.OrderGuest })
				foreach (Footballer f in o.FirstTeam)
				{
					if (order.sentOff.Contains(f)) continue;
					double a = i++ * 2 * GMath.PI / 22;
					frame.FootballersCoords[f] = new Coords(Configuration.FIELD_LENGTH / 2 + 9 * GMath.Cos(a), midY + 9 * GMath.Sin(a));
				}
			double run = GMath.Min(t, 10) / 10.0;
			frame.FootballersCoords[kicker] = new Coords(spotX - 4 + 3.5 * run, midY - 2 + 2 * run);
			if (keeper != null) frame.FootballersCoords[keeper] = new Coords(goalX - 0.5, midY + (t > 10 ? (scored ? 1.5 : -1.2) : 0));
			double flight = Geometry.clamp((t - 10) / 10.0, 0, 1);
			double endY = scored ? midY - 2.8 : midY - 1.2;
			frame.ballCoords = new Coords3d(spotX + (goalX - 0.8 - spotX) * flight, midY + (endY - midY) * flight, 0.8 * flight);
			frame.ballSpin = new Coords3d(flight > 0 && flight < 1 ? 300 : 0, 0, 0);
			frame.FootballerWithBall = t < 10 ? kicker : null;
			frame.refereeCoords = new Coords(spotX + 2, midY + 8);
			frame.scores = new Scores(home, guest);
			frame.currentGameSeconds = seconds;
			frame.homeTeamAttempts = new List<bool>(record.homeTeamAttempts);
			frame.guestTeamAttempts = new List<bool>(record.guestTeamAttempts);
			if (t < 20)
			{
				if (homeKicks) { if (frame.homeTeamAttempts.Count > 0) frame.homeTeamAttempts.RemoveAt(frame.homeTeamAttempts.Count - 1); }
				else if (frame.guestTeamAttempts.Count > 0) frame.guestTeamAttempts.RemoveAt(frame.guestTeamAttempts.Count - 1);
			}
			frame.GameEvents = events;
			return frame;
		}

		#endregion
	}
}
