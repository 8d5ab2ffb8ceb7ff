/*
 * Builds two synthetic fourteen-player squads, turns them into orders and a seeded MatchOrder, and
 * checks the halves the generator returns. The checks cover frame timing and counts, the kick-off
 * frame, goals against the statistics, repeatability for one seed, a forced winner, the elevens
 * left after a thrown-away try, stamina drain, perk events and a decided shootout.
 */
using System.Collections.Generic;
using System.Linq;
using Library11x11;
using Xunit;

namespace Mobile11x11.Tests
{
	/// <summary>The match generator (Library11x11): one half as MatchRecordController asks for it, and the rules it rests on.</summary>
	public class MatchEngineTests
	{
		/// <summary>
		/// Starting positions by squad index, 0 to 10, with the keeper at index 0; OrderOf picks
		/// set-piece takers by the same indices.
		/// </summary>
		static readonly Positions[] LineUp = {
			Positions.GK, Positions.DL, Positions.DC, Positions.DC, Positions.DR,
			Positions.ML, Positions.MC, Positions.MC, Positions.MR, Positions.STC, Positions.STC };

		/// <summary>A squad of eleven and three on the bench, each skill at `skill`.</summary>
		static List<Footballer> Squad(int skill, int stamina = 100)
		{
			var squad = new List<Footballer>();
			for (int i = 0; i < 14; i++)
			{
				// Indices 0 and 11 are keepers, so one keeper starts and one sits on the bench;
				// indices 12 and 13 are bench midfielders.
				bool keeper = i == 0 || i == 11;
				var f = new Footballer(keeper);
				f.Number = i + 1;
				f.Position = keeper ? Positions.GK : (i < 11 ? LineUp[i] : Positions.MC);
				f.CurrentPositionOnField = i < 11 ? LineUp[i] : Positions.SUBSTITUTE;
				f.Stamina = stamina;
				// Skills vary by index: with skill 12, players 0, 3, 6 and so on get 12, players
				// 1, 4, 7 get 13, and players 2, 5, 8 get 14.
				foreach (var s in f.getSkillsList()) s.Second = skill + i % 3;
				squad.Add(f);
			}
			return squad;
		}

		/// <summary>An order built as MatchRecordController.CreateMatchOrder builds it: the eleven, the bench, the set-piece takers, the tactic.</summary>
		static Order OrderOf(TeamType type, List<Footballer> squad)
		{
			var order = new Order(type);
			foreach (var p in squad)
			{
				p.TeamType = type;
				if (p.CurrentPositionOnField == Positions.SUBSTITUTE) order.Substitutes.Add(p);
				else order.FirstTeam.Add(p);
			}
			// Set pieces go to starters by index: 6 is a central midfielder, 5 and 8 are the wide
			// midfielders, and 9 and 10 are the strikers.
			order.LeftFreekick = order.RightFreekick = squad[6];
			order.LeftCorner = squad[5];
			order.RightCorner = squad[8];
			order.PenaltyList.AddRange(new[] { squad[9], squad[10], squad[6] });
			order.Tactic = new Tactic(GeneralTactic.GT_NORMAL, AttackStyle.AS_NORMAL, TacklingStyle.TACKLE_NORMAL);
			return order;
		}

		static MatchOrder Match(int seed, int homeSkill = 12, int guestSkill = 12)
		{
			return new MatchOrder(OrderOf(TeamType.HOME, Squad(homeSkill)), OrderOf(TeamType.GUEST, Squad(guestSkill)), seed, MatchType.CUP);
		}

		static IEnumerable<GameEvent> Events(TimeRecord r, GameEventType type)
		{
			// Entries that are not GameEvent instances are skipped.
			return r.Frames.SelectMany(f => f.GameEvents).OfType<GameEvent>().Where(e => e.EventType == type);
		}

		[Fact]
		public void FirstHalfIsAPlayedRecord()
		{
			Generator.init();
			var record = Generator.generateAutobalancedTime(Match(1234), TimeNumber.FIRST, new Statistics(), false);

			Assert.Equal(TimeNumber.FIRST, record.TimeNumber);
			// 2700 game seconds is 45 minutes, and the last frame also covers added time: 2 added
			// minutes would mean at least 2820.
			Assert.True(record.Frames.Count > 2700);
			for (int i = 1; i < record.Frames.Count; i++)
				Assert.True(record.Frames[i].currentGameSeconds >= record.Frames[i - 1].currentGameSeconds);
			Assert.True(record.Frames.Last().currentGameSeconds >= 2700 + record.AddedMinutes * 60);
			// Every frame holds from 18 to 22 footballer positions: 22 with both elevens complete,
			// and up to four fewer.
			Assert.All(record.Frames, f => Assert.InRange(f.FootballersCoords.Count, 18, 22));
			// The sides stand in their places for the frames before the kick-off, which the viewer's tutorial steps wait for.
			Assert.Equal(20, record.Frames.FindIndex(f => f.GameEvents.Any(e => e.EventType == GameEventType.StartTime)));

			var goals = Events(record, GameEventType.Goal).ToList();
			// Goal events, the record's statistics and the last frame's score must all agree for
			// each side.
			Assert.Equal(goals.Count(g => g.InitiatorTeam == TeamType.HOME), record.Stats.Scores.Home);
			Assert.Equal(goals.Count(g => g.InitiatorTeam == TeamType.GUEST), record.Stats.Scores.Guest);
			Assert.Equal(record.Stats.Scores.Home, record.Frames.Last().scores.Home);
			Assert.Equal(record.Stats.Scores.Guest, record.Frames.Last().scores.Guest);
			Assert.True(record.Stats.Shots.Home + record.Stats.Shots.Guest > 0);
		}

		[Fact]
		public void SameSeedGivesSameRecord()
		{
			// Each run gets freshly built orders and statistics, since the generator changes the
			// order it is given, as the substitution test shows.
			var a = Generator.generateAutobalancedTime(Match(77), TimeNumber.FIRST, new Statistics(), false);
			var b = Generator.generateAutobalancedTime(Match(77), TimeNumber.FIRST, new Statistics(), false);

			Assert.Equal(a.Frames.Count, b.Frames.Count);
			for (int i = 0; i < a.Frames.Count; i += 97)
			{
				Assert.Equal(a.Frames[i].ballCoords.X, b.Frames[i].ballCoords.X);
				Assert.Equal(a.Frames[i].FootballersCoords.Values.Select(c => c.Y), b.Frames[i].FootballersCoords.Values.Select(c => c.Y));
				Assert.Equal(a.Frames[i].GameEvents.Select(e => e.EventType), b.Frames[i].GameEvents.Select(e => e.EventType));
			}
			Assert.Equal(a.Stats.Scores.Home, b.Stats.Scores.Home);
			Assert.Equal(a.Stats.Scores.Guest, b.Stats.Scores.Guest);
		}

		[Theory]
		[InlineData(true)]
		[InlineData(false)]
		public void HalfWithWinnerEndsWithTheLocalSideAhead(bool localIsHome)
		{
			// The local side is the weaker one, and behind by one after the first half.
			var order = Match(4242, localIsHome ? 8 : 16, localIsHome ? 16 : 8);
			// The score before this half puts the local side one behind: 0:1 when it is home, 1:0
			// when it is the guest.
			var before = new Statistics { Scores = localIsHome ? new Scores(0, 1) : new Scores(1, 0) };
			var record = Generator.generateTutorialTimeWithWinner(order, TimeNumber.SECOND_TIME, localIsHome, before, true, false);

			int local = localIsHome ? record.Stats.Scores.Home : record.Stats.Scores.Guest;
			int other = localIsHome ? record.Stats.Scores.Guest : record.Stats.Scores.Home;
			Assert.True(local > other, local + ":" + other);
		}

		[Fact]
		public void ATryThrownAwayLeavesEachSideElevenForTheNextHalf()
		{
			// Seed 16's first half takes more than one try; one thrown away brings a home substitute on for an injured player.
			var order = Match(16);
			var record = Generator.generateAutobalancedTime(order, TimeNumber.FIRST, new Statistics(), true);

			// The next half's eleven, as MatchRecordController.UpdateMatchOrder takes them: each with a place on the pitch, but those the kept half took off;
			// one it sent off (a guest) has left his place and is not replaced.
			var off = record.GameEvents.OfType<GameEvent>().Where(e => e.EventType == GameEventType.Substitution).Select(e => e.FirstFootballer).ToList();
			var sentOff = record.GameEvents.OfType<GameEvent>().Where(e => e.EventType == GameEventType.RedCard || e.EventType == GameEventType.SecondYellowCard).Select(e => e.FirstFootballer).ToList();
			// The expected count per side is 11 minus that side's starters who were sent off.
			// Starters and bench players alike are counted if their place is not SUBSTITUTE and
			// they were not taken off, so one guest sent off means the guest side expects 10.
			foreach (var side in new[] { order.OrderHome, order.OrderGuest })
				Assert.Equal(11 - side.FirstTeam.Count(sentOff.Contains), side.FirstTeam.Concat(side.Substitutes).Count(f => f.CurrentPositionOnField != Positions.SUBSTITUTE && !off.Contains(f)));
		}

		[Fact]
		public void StaminaDrainsWithPlay()
		{
			var order = Match(99);
			var record = Generator.generateAutobalancedTime(order, TimeNumber.FIRST, new Statistics(), false);

			// One stamina entry per starter on both sides, 22 in all for these full elevens.
			Assert.Equal(order.OrderHome.FirstTeam.Count + order.OrderGuest.FirstTeam.Count, record.FootballersStamina.Count(s => order.OrderHome.FirstTeam.Contains(s.First) || order.OrderGuest.FirstTeam.Contains(s.First)));
			// Each remaining stamina lies from 0 to one below the player's Stamina, built at 100,
			// so every listed player lost at least one point.
			Assert.All(record.FootballersStamina, s => Assert.InRange(s.Second, 0, s.First.Stamina - 1));
			double drain = record.FootballersStamina.Average(s => s.First.Stamina - s.Second);
			Assert.InRange(drain, 5, 30);
		}

		[Fact]
		public void PerksFireOnlyForTheirOwnersAtTheirLevel()
		{
			var order = Match(2024);
			// FirstTeam follows squad order, so home index 6 is a central midfielder and guest
			// index 9 is a striker.
			Footballer playmaker = order.OrderHome.FirstTeam[6], sprinter = order.OrderGuest.FirstTeam[9];
			playmaker.Perks.Add(new Pair<Perk, int>(Perk.PLAYMAKER, 2));
			sprinter.Perks.Add(new Pair<Perk, int>(Perk.SPRINTER, 3));
			var record = Generator.generateAutobalancedTime(order, TimeNumber.FIRST, new Statistics(), false);

			var perks = record.Frames.SelectMany(f => f.GameEvents).OfType<PerkEvent>().ToList();
			Assert.Contains(perks, p => p.Footballer == playmaker && p.Perk.First == Perk.PLAYMAKER && p.Perk.Second == 2);
			// Every perk event carries the level its owner holds; the sprinter may fire but is not
			// required to.
			Assert.All(perks, p => Assert.Equal(p.Footballer.getPerkLevel(p.Perk.First), p.Perk.Second));
			Assert.All(perks, p => Assert.True(p.Footballer == playmaker || p.Footballer == sprinter));
		}

		[Fact]
		public void ShootoutStopsWhenDecidedAndGivesTheAskedWinner()
		{
			// Penalty time from a 1:1 draw, with the guest as the local side.
			var record = Generator.generateTutorialTimeWithWinner(Match(5), TimeNumber.PENALTY_TIME, false, new Statistics { Scores = new Scores(1, 1) }, true, false);

			var shootout = Assert.IsType<PenaltyShootoutRecord>(record);
			int home = shootout.homeTeamAttempts.Count(x => x), guest = shootout.guestTeamAttempts.Count(x => x);
			Assert.True(guest > home);
			Assert.All(record.Frames, f => Assert.IsType<PenaltyShootoutFrame>(f));
			Assert.Equal(home, record.Frames.Last().scores.Home);
			Assert.Equal(guest, record.Frames.Last().scores.Guest);
			// Once one side cannot be caught, no more kicks are taken.
			int homeKicks = shootout.homeTeamAttempts.Count, guestKicks = shootout.guestTeamAttempts.Count;
			// Home kicks first, so whenever kicking stops home has taken as many kicks as the
			// guest or one more.
			Assert.InRange(homeKicks - guestKicks, 0, 1);
			// If kicking stopped before the full SHOOTOUT_KICKS, the guest's lead must exceed
			// home's remaining kicks: with two home kicks left, it needs a lead of three or more.
			if (homeKicks < Generator.SHOOTOUT_KICKS) Assert.True(guest - home > Generator.SHOOTOUT_KICKS - homeKicks);
		}
	}
}
