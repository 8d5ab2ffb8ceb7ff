/*
 * Simulates one period of a match tick by tick and returns its record. TimeGenerator builds the
 * shared FieldState from the match order and the statistics carried in, and the Ball,
 * DecisionSystem and both TeamOnField objects all receive the generator. run then alternates step
 * and recordFrame until added time is over, and finish folds this period's counters into fresh
 * Statistics. Shots, crosses, fouls, outs and goals hand control to a single pending Restart,
 * which later steps carry out. Events queue in a list that the next recorded frame takes over. An
 * optional Steering bends goal chances and skill toward a wanted result.
 */
using System.Collections.Generic;

namespace Library11x11
{
	public partial class Generator
	{
		/// <summary>
		/// Selects the probability branch in shoot and, for headers, the skill and ball speed used.
		/// </summary>
		private enum ShotSituation { OPEN_PLAY, HEADER, FREE_KICK, PENALTY }
		/// <summary>
		/// Chooses how setRestart picks the taker and what stepRestart makes him do once the wait
		/// is over.
		/// </summary>
		private enum RestartType { KICK_OFF, GOAL_KICK, CORNER, FREE_KICK, PENALTY, THROW_IN }

		/// <summary>What the generator's current state holds: the ball, both sides, who attacks, the referee.</summary>
		private class FieldState
		{
			public Ball ball;
			public TeamOnField teamHome, teamGuest;
			/// <summary>The side that has (or last had) the ball.</summary>
			public TeamOnField teamAttack;
			public DecisionSystem decisionSystem;
			/// <summary>
			/// Starts 8 units short of the centre along the length and 6 past it across the width;
			/// moveReferee moves it from there every tick.
			/// </summary>
			public Coords referee = new Coords(Configuration.FIELD_LENGTH / 2 - 8, Configuration.FIELD_WIDTH / 2 + 6);

			/// <summary>
			/// Any value other than HOME yields the guest side.
			/// </summary>
			public TeamOnField team(TeamType t)
			{
				return t == TeamType.HOME ? teamHome : teamGuest;
			}
		}

		/// <summary>A set piece waiting to be taken: who takes it, where, after how many ticks.</summary>
		private class Restart
		{
			public RestartType type;
			public TeamOnField team;
			public Coords spot;
			public FootballerOnField taker;
			/// <summary>
			/// stepRestart lowers this once per tick, and the set piece is taken only when it has
			/// run out and the taker is within 1.5 of the spot.
			/// </summary>
			public int ticksLeft;
		}

		/// <summary>
		/// Steers goals to a wanted result: a goal that the result needs is likelier, one that
		/// would spoil it less likely, by the strength (0..1). `sign` is the wanted sign of
		/// (home - guest) goals, counted from `baseDiff`.
		/// </summary>
		private class Steering
		{
			public int sign;
			public int baseDiff;
			public double strength;

			/// <summary>
			/// Worked example with sign &gt; 0 and diff -1 when home shoots: after = 0 is not a
			/// lead but it is an improvement, so the goal counts as fine but not harmless, and p =
			/// 0.3 at strength 1 becomes 0.3 + 0.6 * 0.7 = 0.72. At diff 1 a home goal is harmless
			/// and p stays as it is. A guest goal at diff 1 leaves after = 0, which is not fine, so
			/// p is multiplied by (1 - strength). With sign 0, only goals that bring the margin
			/// back toward baseDiff are boosted.
			/// </summary>
			public double steer(double p, TeamType shooter, Scores now)
			{
				int diff = now.Home - now.Guest - baseDiff;
				int after = diff + (shooter == TeamType.HOME ? 1 : -1);
				bool fine = sign > 0 ? after > 0 || after > diff : sign < 0 ? after < 0 || after < diff : System.Math.Abs(after) < System.Math.Abs(diff);
				bool harmless = sign > 0 ? after > 0 : sign < 0 ? after < 0 : false;
				if (fine && !harmless) return p + (0.9 - p) * strength * 0.7;
				if (fine) return p;
				return p * (1 - strength);
			}

			/// <summary>
			/// True when the margin measured from baseDiff already has the wanted sign; a sign of 0
			/// needs exactly level.
			/// </summary>
			public bool reached(Scores now)
			{
				int diff = now.Home - now.Guest - baseDiff;
				return sign > 0 ? diff > 0 : sign < 0 ? diff < 0 : diff == 0;
			}
		}

		/// <summary>
		/// Simulates one period tick by tick (a tick is a tenth of a second of play and a second
		/// of the match clock) and records a key frame each tick.
		/// </summary>
		private class TimeGenerator
		{
			/// <summary>
			/// Wait in ticks before an ordinary set piece. Corners, penalties and goal kicks wait
			/// twice this, and stepRestart places the ball when the countdown reaches half of this
			/// value.
			/// </summary>
			public const int RESTART_TICKS = 12;
			public const int FRAMES_BEFORE_KICK_OFF = 20;
			/// <summary>
			/// Wait before the kick-off that follows a goal.
			/// </summary>
			public const int GOAL_RESTART_TICKS = 40;
			/// <summary>
			/// Reach within which a defender tackles the carrier in duels.
			/// </summary>
			public const double TACKLE_DISTANCE = 1.6;
			/// <summary>
			/// Reach within which a footballer picks up a loose ball, or can cut out a low pass.
			/// </summary>
			public const double CONTROL_DISTANCE = 1.5;
			/// <summary>
			/// Added to the favoured side's skills on top of its skill gap, before both are scaled
			/// by the steering strength.
			/// </summary>
			public const double STEERED_SKILL_BONUS = 5;

			/// <summary>
			/// Seeded in the constructor, so the same inputs and seed give the same sequence of
			/// draws.
			/// </summary>
			public readonly System.Random Random;
			public readonly FieldState CurrentState = new FieldState();
			private readonly MatchOrder _order;
			private readonly TimeNumber _number;
			private readonly Steering _steering;
			private readonly bool _onlyResult;
			private readonly TimeRecord _record;
			private readonly int _duration;
			private readonly int _minuteOffset;

			/// <summary>
			/// Match-clock seconds into this period, counted from 0 and advanced by
			/// GAME_SECONDS_PER_TICK after each recorded tick.
			/// </summary>
			private int _seconds;
			/// <summary>
			/// Stays -1 until run announces the added time. run checks for a value of 0 or more to
			/// know when the end of the period has been fixed.
			/// </summary>
			private int _addedMinutes = -1;
			/// <summary>
			/// Raised by fouls, injuries, substitutions after injuries and goals; every three of
			/// them add a minute.
			/// </summary>
			private int _stoppages;
			private Scores _scores;
			private Restart _restart;
			/// <summary>
			/// Events and sounds raised since the last frame; recordFrame hands this list to the
			/// frame and starts a new one.
			/// </summary>
			private List<AbstractGameEvent> _events = new List<AbstractGameEvent>();
			/// <summary>
			/// Ticks in possession, indexed by the cast TeamType; finish reads index 0 as home.
			/// </summary>
			private readonly int[] _possession = new int[2];
			private Scores _shots = new Scores(0, 0), _onGoal = new Scores(0, 0), _corners = new Scores(0, 0), _fouls = new Scores(0, 0),
				_yellow = new Scores(0, 0), _red = new Scores(0, 0), _accurate = new Scores(0, 0), _passes = new Scores(0, 0);
			/// <summary>
			/// Starts from the count carried in and is lowered by one for each replacement after a
			/// heavy injury.
			/// </summary>
			private Scores _subsRemain;
			private readonly Statistics _before;

			public TimeGenerator(MatchOrder order, TimeNumber number, Statistics before, int seed, Steering steering, bool onlyResult)
			{
				// Every random draw in this file comes from this generator.
				Random = new System.Random(seed);
				_order = order;
				_number = number;
				_steering = steering;
				_onlyResult = onlyResult;
				// A null input is treated as a match with no statistics yet.
				_before = before ?? new Statistics();
				_scores = new Scores(_before.Scores);
				_subsRemain = _before.SubstitutionsRemains;
				_record = new TimeRecord(number);
				// Periods last 2700 s (45 minutes), or 1800 s (30 minutes) in extra time.
				_duration = number == TimeNumber.EXTRA_TIME ? 1800 : 2700;
				// Shifts the event minutes so that each period continues counting from where the
				// previous one ended.
				_minuteOffset = number == TimeNumber.FIRST ? 0 : number == TimeNumber.SECOND_TIME ? 45 : 90;

				// Home attacks toward X = LENGTH in the first half and in extra time.
				int homeDirection = number == TimeNumber.SECOND_TIME ? -1 : 1;
				// Ball and DecisionSystem exist before the teams are built, and the enemyTeam
				// links are set before lineUp, because lineUp calls setupFormation.
				CurrentState.ball = new Ball(this);
				CurrentState.decisionSystem = new DecisionSystem(this);
				CurrentState.teamHome = new TeamOnField(this, order.OrderHome, homeDirection);
				CurrentState.teamGuest = new TeamOnField(this, order.OrderGuest, -homeDirection);
				CurrentState.teamHome.enemyTeam = CurrentState.teamGuest;
				CurrentState.teamGuest.enemyTeam = CurrentState.teamHome;
				foreach (TeamOnField team in new[] { CurrentState.teamHome, CurrentState.teamGuest })
					lineUp(team);
				// Home has the first kick-off and guest kicks off the second half; run hands the
				// kick-off to whichever side this is.
				CurrentState.teamAttack = number == TimeNumber.SECOND_TIME ? CurrentState.teamGuest : CurrentState.teamHome;
				// The side a steered result favours plays above itself for the whole period: it
				// makes up what it lacks in mean skill, and a little more.
				if (steering != null && steering.sign != 0)
				{
					TeamOnField favoured = CurrentState.team(steering.sign > 0 ? TeamType.HOME : TeamType.GUEST);
					// Example: favoured mean skill 12 against 14 at strength 0.5 gives (2 + 5) *
					// 0.5 = 3.5 on every skill. It applies only to the footballers on the pitch
					// now, with no expiry, so a substitute brought on later does not get it.
					double bonus = (GMath.Max(0, meanSkill(favoured.enemyTeam) - meanSkill(favoured)) + STEERED_SKILL_BONUS) * steering.strength;
					foreach (FootballerOnField f in favoured.footballersOnField)
						foreach (Skill skill in System.Enum.GetValues(typeof(Skill)))
							f.skillsMods.add(skill, bonus, int.MaxValue);
				}
			}

			public Scores Scores { get { return _scores; } }

			/// <summary>
			/// An empty side counts as 0, which avoids a division by zero.
			/// </summary>
			private static double meanSkill(TeamOnField team)
			{
				double sum = 0;
				foreach (FootballerOnField f in team.footballersOnField) sum += f.getAverageSkill();
				return team.footballersOnField.Count == 0 ? 0 : sum / team.footballersOnField.Count;
			}

			/// <summary>
			/// Puts the order's eleven on the pitch, after the substitutions made at the break,
			/// without those sent off in earlier periods; the bench is the rest of the substitutes,
			/// without them too.
			/// </summary>
			private void lineUp(TeamOnField team)
			{
				// A pair with a missing footballer is skipped. The swap happens only when the
				// outgoing player is in the eleven and the incoming one is not already there. Even
				// without the swap, the incoming player leaves the bench and a Substitution event
				// is logged at the first minute of the period. The newcomer takes over the
				// outgoing player's position only when his own is SUBSTITUTE or NONE. Footballers
				// sent off earlier are left out of both the pitch and the bench, so that side
				// plays short.
				List<Footballer> eleven = new List<Footballer>(team.order.FirstTeam);
				List<Footballer> bench = new List<Footballer>(team.order.Substitutes);
				foreach (Pair<Footballer, Footballer> s in team.order.SubstitutionsInHalfTime)
				{
					if (s.First == null || s.Second == null) continue;
					int i = eleven.IndexOf(s.First);
					if (i >= 0 && !eleven.Contains(s.Second))
					{
						eleven[i] = s.Second;
						if (s.Second.CurrentPositionOnField == Positions.SUBSTITUTE || s.Second.CurrentPositionOnField == Positions.NONE)
							s.Second.CurrentPositionOnField = s.First.CurrentPositionOnField;
					}
					bench.Remove(s.Second);
					GameEvent e = new GameEvent(GameEventType.Substitution);
					e.InitiatorTeam = team.teamType;
					e.FirstFootballer = s.First;
					e.SecondFootballer = s.Second;
					addEvent(e);
				}
				foreach (Footballer f in eleven)
				{
					if (_order.sentOff.Contains(f)) continue;
					f.TeamType = team.teamType;
					team.addFootballer(f);
				}
				foreach (Footballer f in bench)
				{
					if (_order.sentOff.Contains(f)) continue;
					f.TeamType = team.teamType;
					team.bench.Add(f);
				}
				// Runs only once the full side is on the pitch, so the formation covers everyone
				// present.
				team.teamLogic.setupFormation();
			}

			#region Events

			/// <summary>
			/// Only GameEvents reach the record and get a minute. Sounds travel only inside frames.
			/// </summary>
			public void addEvent(AbstractGameEvent e)
			{
				GameEvent g = e as GameEvent;
				if (g != null)
				{
					int minute = _seconds / 60;
					g.AdditionalTime = _seconds >= _duration;
					// Example: second half, 1500 s gives 45 + 25 + 1 = 71. At 2760 s the
					// added-time branch gives 45 + 45 + 1 + 1 = 92. The first half at the same
					// second gives 47.
					g.Minute = (byte)(_minuteOffset + (g.AdditionalTime ? _duration / 60 + (_seconds - _duration) / 60 : minute) + 1);
					_record.GameEvents.Add(g);
				}
				_events.Add(e);
			}

			/// <summary>
			/// Returns the logged event so that callers can hide it or fill its bytes afterwards.
			/// </summary>
			private GameEvent gameEvent(GameEventType type, TeamType team, Footballer first, Footballer second = null)
			{
				GameEvent e = new GameEvent(type);
				e.InitiatorTeam = team;
				e.FirstFootballer = first;
				e.SecondFootballer = second;
				addEvent(e);
				return e;
			}

			/// <summary>
			/// Sounds never reach the record's event list, and in result-only mode they are thrown
			/// away with the frame events.
			/// </summary>
			public void sound(string type, float volume = 1f)
			{
				_events.Add(new PlaySound(type, volume));
			}

			/// <summary>How much more often the side shoots: 1, or up to 5 times when a steered result needs its goals.</summary>
			public double shotUrge(TeamOnField team)
			{
				// The side's shots are urged only when a goal for it would be boosted rather than
				// left alone. Example: strength 0.5 gives 1 + 2 = 3.
				if (_steering == null) return 1;
				return GMath.Greater(_steering.steer(0.5, team.teamType, _scores), 0.5) ? 1 + 4 * _steering.strength : 1;
			}

			/// <summary>
			/// Counts every pass attempt; accurate passes are counted separately in gainPossession.
			/// </summary>
			public void countPass(TeamOnField team)
			{
				_passes = _passes.add(team.teamType);
			}

			#endregion

			#region The period

			/// <summary>Plays the period from the kick-off to the final whistle and returns its record.</summary>
			public TimeRecord run()
			{
				// The kick-off restart waits only 1 tick. If no taker is found, setRestart leaves
				// _restart null and no one is moved.
				TeamOnField kickOff = CurrentState.teamAttack;
				setRestart(RestartType.KICK_OFF, kickOff, new Coords(Configuration.FIELD_LENGTH / 2, Configuration.FIELD_WIDTH / 2), 1);
				// Footballers are put straight onto their kick-off places instead of walking
				// there.
				if (_restart != null)
					foreach (FootballerOnField f in allOnField()) f.coords = restartPlace(_restart, f);
				// The viewer shows the sides standing in their places before the kick-off frame.
				for (int i = 0; i < FRAMES_BEFORE_KICK_OFF; i++) recordFrame();
				// Logged after the standing frames, so it shows up in the first played frame.
				gameEvent(GameEventType.StartTime, kickOff.teamType, null);
				while (true)
				{
					// The added minutes are fixed once, at the exact end of normal time: 1 +
					// stoppages / 3, capped at 5, or 2 in extra time. Example: 7 stoppages give 3
					// minutes, so the loop stops at 2700 + 180 = 2880 s.
					if (_seconds == _duration)
					{
						_addedMinutes = System.Math.Min(1 + _stoppages / 3, _number == TimeNumber.EXTRA_TIME ? 2 : 5);
						GameEvent end = gameEvent(GameEventType.END_MAIN_TIME, kickOff.teamType, null);
						end.ShowEvent = false;
						GameEvent added = gameEvent(GameEventType.ADD_ADDITIONAL_TIME, kickOff.teamType, null);
						added.FirstByte = (byte)_addedMinutes;
					}
					if (_addedMinutes >= 0 && _seconds >= _duration + _addedMinutes * 60)
						break;
					step();
					recordFrame();
					_seconds += Configuration.GAME_SECONDS_PER_TICK;
				}
				// The closing frame carries the final whistle and the TIME_OUT event.
				gameEvent(GameEventType.TIME_OUT, kickOff.teamType, null);
				sound(PlaySound.LONG_WHISTLE);
				recordFrame();
				finish();
				return _record;
			}

			/// <summary>
			/// During a set piece, players walk to their places instead of deciding and dueling.
			/// The ball is updated only in open play, and checkBall is skipped when ball.update
			/// itself raised a restart, for instance when a shot or cross arrived. Possession is
			/// credited every tick, set pieces included.
			/// </summary>
			private void step()
			{
				Ball ball = CurrentState.ball;
				if (_restart != null) stepRestart();
				else
				{
					foreach (FootballerOnField f in allOnField()) f.update();
					duels();
				}
				foreach (FootballerOnField f in allOnField())
				{
					f.goToWaypoint();
					// Counts deciseconds: seconds per tick times 10.
					f.decisecondsOnField += Configuration.GAME_SECONDS_PER_TICK * 10;
					if (f.tackleCooldown > 0) f.tackleCooldown--;
				}
				if (_restart == null)
				{
					ball.update();
					if (_restart == null) checkBall();
				}
				moveReferee();
				_possession[(int)CurrentState.teamAttack.teamType]++;
			}

			/// <summary>
			/// Home first, then guest; duels and the restart walk follow this order.
			/// </summary>
			private List<FootballerOnField> allOnField()
			{
				List<FootballerOnField> all = new List<FootballerOnField>(CurrentState.teamHome.footballersOnField);
				all.AddRange(CurrentState.teamGuest.footballersOnField);
				return all;
			}

			/// <summary>
			/// In result-only mode no frames are kept and the queued events are dropped, but the
			/// GameEvents already stored in the record stay. Otherwise each position is copied into
			/// new Coords so that later moves do not change the frame.
			/// </summary>
			private void recordFrame()
			{
				if (_onlyResult)
				{
					_events = new List<AbstractGameEvent>();
					return;
				}
				Ball ball = CurrentState.ball;
				Frame frame = new Frame();
				foreach (FootballerOnField f in allOnField())
					frame.FootballersCoords[f.footballer] = new Coords(f.coords);
				frame.FootballerWithBall = ball.ownerUnit == null ? null : ball.ownerUnit.footballer;
				frame.refereeCoords = new Coords(CurrentState.referee);
				frame.ballCoords = new Coords3d(ball.coords.X, ball.coords.Y, ball.coords.Z);
				frame.ballSpin = new Coords3d(ball.spin.X, ball.spin.Y, ball.spin.Z);
				frame.scores = new Scores(_scores);
				frame.currentGameSeconds = _seconds;
				frame.GameEvents = _events;
				_events = new List<AbstractGameEvent>();
				_record.Frames.Add(frame);
			}

			/// <summary>The referee keeps about twelve metres from the ball, on its diagonal.</summary>
			private void moveReferee()
			{
				// The target is 8 behind the ball along the length and 9 across (sqrt(64 + 81) is
				// about 12), kept 2 units inside the lines. The referee moves toward it at 6 units
				// per second of TICK_SECONDS.
				Coords ball = CurrentState.ball.coords.flat();
				Coords want = new Coords(Geometry.clamp(ball.X - 8, 2, Configuration.FIELD_LENGTH - 2), Geometry.clamp(ball.Y + 9, 2, Configuration.FIELD_WIDTH - 2));
				Coords next = Geometry.moveTowards(CurrentState.referee, want, 6 * Configuration.TICK_SECONDS);
				CurrentState.referee = next;
			}

			/// <summary>Sums the period into the match statistics and keeps each footballer's stamina.</summary>
			private void finish()
			{
				// Every counter adds this period's tally to the totals carried in; the scores
				// already include the earlier goals.
				Statistics s = new Statistics(_before);
				s.Scores = new Scores(_scores);
				s.Shots = sum(_before.Shots, _shots);
				s.ShotsOnGoal = sum(_before.ShotsOnGoal, _onGoal);
				s.Corners = sum(_before.Corners, _corners);
				s.Fouls = sum(_before.Fouls, _fouls);
				s.YellowCards = sum(_before.YellowCards, _yellow);
				s.RedCards = sum(_before.RedCards, _red);
				s.AccuratePasses = sum(_before.AccuratePasses, _accurate);
				s.AllPasses = sum(_before.AllPasses, _passes);
				s.SubstitutionsRemains = _subsRemain;
				// Possession is a share of the time: this period's weighs by its length against the periods before.
				int ticks = _possession[0] + _possession[1];
				int home = ticks == 0 ? 50 : GMath.Round(100.0 * _possession[0] / ticks);
				double pastMinutes = _minuteOffset;
				double nowMinutes = _duration / 60.0;
				// Example: second half, 60 before over 45 minutes and 40 now over 45 minutes gives
				// (2700 + 1800) / 90 = 50. In the first half pastMinutes is 0, so only this period
				// counts.
				int mixed = GMath.Round((_before.BallPossession.Home * pastMinutes + home * nowMinutes) / (pastMinutes + nowMinutes));
				s.BallPossession = new Scores(mixed, 100 - mixed);
				_record.Stats = s;
				// Recorded as 0 when run never fixed the added time.
				_record.AddedMinutes = (byte)System.Math.Max(_addedMinutes, 0);
				foreach (TeamOnField team in new[] { CurrentState.teamHome, CurrentState.teamGuest })
					foreach (FootballerOnField f in team.played)
						_record.FootballersStamina.Add(new Pair<Footballer, double>(f.footballer, GMath.Max(f.stamina, 0)));
			}

			private static Scores sum(Scores a, Scores b)
			{
				return new Scores(a.Home + b.Home, a.Guest + b.Guest);
			}

			#endregion

			#region Possession and duels

			/// <summary>The footballer takes the ball; when his side did not have it, the sides swap roles.</summary>
			public void gainPossession(FootballerOnField f)
			{
				// A completed pass or cross is counted as accurate only if the ball lies on the
				// ground, was kicked by a teammate and had a receiver. Setting the kind to
				// CLEARANCE afterwards stops the same kick from being counted again.
				Ball ball = CurrentState.ball;
				bool passReceived = !ball.inFlight && (ball.kind == KickKind.PASS || ball.kind == KickKind.CROSS) && ball.lastTouchTeam == f.team && ball.kicker != null && ball.kicker != f && ball.receiver != null;
				if (passReceived) _accurate = _accurate.add(f.team.teamType);
				ball.takeBy(f);
				ball.kind = KickKind.CLEARANCE;
				// Roles and markings are redone only when the ball changes sides, but the new
				// holder's teammates are always switched to attacking.
				if (CurrentState.teamAttack != f.team)
				{
					CurrentState.teamAttack = f.team;
					foreach (FootballerOnField x in f.team.enemyTeam.footballersOnField) x.setDefendingState();
					assignMarkers(f.team.enemyTeam);
				}
				foreach (FootballerOnField x in f.team.footballersOnField) x.setAttaсkingState();
			}

			/// <summary>Each field player of the defending side takes the nearest attacker nobody marks yet, in line-up order.</summary>
			private void assignMarkers(TeamOnField defenders)
			{
				// The greedy pairing follows line-up order and ignores goalkeepers on both sides.
				// A defender with no free attacker within 25 keeps whatever opponent he had
				// before.
				List<FootballerOnField> free = new List<FootballerOnField>(defenders.enemyTeam.footballersOnField);
				free.RemoveAll(x => x.isGoalkeeper);
				foreach (FootballerOnField d in defenders.footballersOnField)
				{
					if (d.isGoalkeeper || free.Count == 0) continue;
					FootballerOnField best = null;
					foreach (FootballerOnField a in free)
						if (best == null || GMath.Less(a.coords.distanceTo(d.coords), best.coords.distanceTo(d.coords))) best = a;
					if (GMath.Less(best.coords.distanceTo(d.coords), 25))
					{
						d.opponent = best;
						free.Remove(best);
					}
				}
			}

			/// <summary>The loose ball goes to the nearest footballer within reach; an enemy near a ground pass may cut it out.</summary>
			private void duels()
			{
				// Three cases, in order: a carried ball, a ball in flight, a loose ball. At most
				// one tackle or interception happens per tick.
				Ball ball = CurrentState.ball;
				if (ball.ownerUnit != null)
				{
					FootballerOnField carrier = ball.ownerUnit;
					foreach (FootballerOnField d in carrier.team.enemyTeam.footballersOnField)
					{
						// Goalkeepers and defenders still cooling down, slowed or shocked do not
						// tackle; the first eligible one in line-up order tackles.
						if (d.isGoalkeeper || d.tackleCooldown > 0 || d.slowpokeCount > 0 || d.shockCount > 0) continue;
						if (GMath.Greater(d.coords.distanceTo(carrier.coords), TACKLE_DISTANCE)) continue;
						tackle(d, carrier);
						return;
					}
					return;
				}
				if (ball.inFlight)
				{
					// Only ground passes at or below HEIGHT_TO_PLAY can be cut out; crosses and
					// shots fly on.
					if (ball.kind != KickKind.PASS || GMath.Greater(ball.coords.Z, Ball.HEIGHT_TO_PLAY)) return;
					foreach (FootballerOnField e in ball.lastTouchTeam.enemyTeam.footballersOnField)
					{
						if (GMath.Greater(e.coords.distanceTo(ball.coords.flat()), CONTROL_DISTANCE)) continue;
						// Example: tackling 15 gives 0.15 + 0.15 = 0.30 for each enemy within
						// reach.
						double p = 0.15 + e.getCurrentSkill(Skill.TACKLING) / 100;
						if (e.tryPerk(Perk.INTERCEPTOR_MASTER, 3) || Random.NextDouble() < p)
						{
							gainPossession(e);
							return;
						}
					}
					return;
				}
				FootballerOnField nearest = null;
				double best = CONTROL_DISTANCE;
				// Any side may pick up a loose ball, but a shocked footballer cannot. With the
				// inclusive comparison, a later footballer at the same distance replaces an
				// earlier one.
				foreach (FootballerOnField f in allOnField())
				{
					double d = f.coords.distanceTo(ball.coords.flat());
					if (GMath.LessOrEqual(d, best) && f.shockCount == 0)
					{
						best = d;
						nearest = f;
					}
				}
				if (nearest != null) gainPossession(nearest);
			}

			/// <summary>
			/// A tackle: skill against skill decides, the tackling style sets how often it is a
			/// foul; the tackling-master perk wins the ball cleanly, the dribble-master perk gets
			/// the carrier past. A beaten defender is slow for a while.
			/// </summary>
			private void tackle(FootballerOnField d, FootballerOnField carrier)
			{
				// The cooldown is set before anything else, so a defender waits 10 ticks whatever
				// happens.
				d.tackleCooldown = 10;
				if (d.tryPerk(Perk.TACKLING_MASTER, 6))
				{
					carrier.shockCount = 5;
					gainPossession(d);
					return;
				}
				if (carrier.tryPerk(Perk.DRIBBLE_MASTER, 6))
				{
					d.slowpokeCount = 15;
					d.shockCount = 3;
					return;
				}
				TacklingStyle style = d.team.Tactic.TacklingStyle;
				double pFoul = style == TacklingStyle.TACKLE_PRESSING ? 0.1 : style == TacklingStyle.TACKLE_CAREFUL ? 0.03 : 0.06;
				// Example: tackling 14 against dribbling 10 gives 0.3 + 0.1 = 0.4, or 0.44 when
				// pressing. With a 0.1 chance of a foul, draws below 0.1 are fouls, below 0.54 win
				// the ball, and the rest leave the defender beaten.
				double pWin = Geometry.clamp(0.3 + (d.getCurrentSkill(Skill.TACKLING) - carrier.getCurrentSkill(Skill.DRIBBLING)) * 0.025, 0.08, 0.7)
					* (style == TacklingStyle.TACKLE_PRESSING ? 1.1 : style == TacklingStyle.TACKLE_CAREFUL ? 0.85 : 1);
				double r = Random.NextDouble();
				if (r < pFoul) foul(d, carrier);
				else if (r < pFoul + pWin)
				{
					carrier.shockCount = 5;
					gainPossession(d);
				}
				else
				{
					d.slowpokeCount = 15;
					d.shockCount = 3;
				}
			}

			/// <summary>
			/// A foul: maybe a card (a second yellow sends off), maybe a knock for the fouled
			/// footballer, then a free kick, or a penalty inside the box.
			/// </summary>
			private void foul(FootballerOnField offender, FootballerOnField victim)
			{
				// The card draw gives a red with 0.8% and a yellow with a further 14.2%. A second
				// yellow counts in both the yellow and red totals. A separate draw injures the
				// fouled footballer: heavily with 1.2%, lightly with a further 3.8%.
				TeamType t = offender.team.teamType;
				_fouls = _fouls.add(t);
				_stoppages++;
				sound(PlaySound.WHISTLE);
				gameEvent(GameEventType.FOUL, t, offender.footballer, victim.footballer);
				// The spot is copied before the injury draw, which may take the victim off the
				// pitch.
				Coords spot = new Coords(victim.coords);
				TeamOnField fouled = victim.team;
				double r = Random.NextDouble();
				if (r < 0.008) sendOff(offender, GameEventType.RedCard);
				else if (r < 0.15)
				{
					_yellow = _yellow.add(t);
					if (_order.cautioned.Contains(offender.footballer)) sendOff(offender, GameEventType.SecondYellowCard);
					else
					{
						// Cautions are kept on the order, so they carry over into later periods of
						// the same match.
						_order.cautioned.Add(offender.footballer);
						gameEvent(GameEventType.YellowCard, t, offender.footballer);
						offender.skillsMods.add(Skill.TACKLING, -2, 6000);
					}
				}
				r = Random.NextDouble();
				if (r < 0.012) injure(victim, GameEventType.HeavyInjury);
				else if (r < 0.05) injure(victim, GameEventType.LightInjury);
				if (fouled.inEnemyBox(spot))
				{
					gameEvent(GameEventType.PENALTY, fouled.teamType, victim.footballer, offender.footballer);
					// The penalty spot is given relative to the fouled side, PENALTY_SPOT short of
					// the far end.
					setRestart(RestartType.PENALTY, fouled, fouled.fieldPoint(Configuration.FIELD_LENGTH - Configuration.PENALTY_SPOT, 0), RESTART_TICKS * 2);
				}
				else
				{
					gameEvent(GameEventType.FreeKick, fouled.teamType, victim.footballer).ShowEvent = false;
					setRestart(RestartType.FREE_KICK, fouled, spot, RESTART_TICKS);
				}
			}

			private void sendOff(FootballerOnField f, GameEventType card)
			{
				_red = _red.add(f.team.teamType);
				// Kept on the order so that lineUp leaves him out of the pitch and the bench in
				// every later period.
				_order.sentOff.Add(f.footballer);
				gameEvent(card, f.team.teamType, f.footballer);
				removeFromPitch(f);
				// He leaves his place too, so the half-time builder counts the ten left.
				f.footballer.CurrentPositionOnField = Positions.SUBSTITUTE;
			}

			/// <summary>
			/// A light knock costs athleticism for a while; a heavy one takes the footballer off
			/// (he leaves his place for the bench), replaced from the bench (a substitute for his
			/// place if there is one) while substitutions remain.
			/// </summary>
			private void injure(FootballerOnField f, GameEventType type)
			{
				// Both kinds of knock mark the footballer as injured and add a stoppage.
				_stoppages++;
				f.isInjured = true;
				gameEvent(type, f.team.teamType, f.footballer);
				if (type == GameEventType.LightInjury)
				{
					f.skillsMods.add(Skill.ATHLETICISM, -3, 900);
					f.shockCount = 20;
					return;
				}
				TeamOnField team = f.team;
				removeFromPitch(f);
				f.footballer.CurrentPositionOnField = Positions.SUBSTITUTE;
				// No replacement is made when substitutions are used up or the bench is empty, and
				// the side plays short.
				if (_subsRemain.get(team.teamType) <= 0 || team.bench.Count == 0) return;
				bool keeper = f.isGoalkeeper;
				// Prefers the first bench player whose primary position matches being a goalkeeper
				// or not, otherwise takes the first on the bench.
				Footballer sub = team.bench.Find(b => (Position.GetPrimaryPosition(b.Position) == Positions.GK) == keeper) ?? team.bench[0];
				team.bench.Remove(sub);
				_subsRemain = _subsRemain.add(team.teamType, -1);
				sub.CurrentPositionOnField = f.position;
				sub.TeamType = team.teamType;
				FootballerOnField on = team.addFootballer(sub);
				// The substitute enters at the halfway line, just off the pitch, and takes over
				// the injured player's tactical place.
				on.coords = new Coords(Configuration.FIELD_LENGTH / 2, -1);
				on.tacticPositions.basePosition = f.tacticPositions.basePosition;
				on.tacticPositions.shiftFromPositionCoords = f.tacticPositions.shiftFromPositionCoords;
				gameEvent(GameEventType.Substitution, team.teamType, f.footballer, sub);
				_stoppages++;
			}

			/// <summary>
			/// Clears the markers aimed at him, and drops the ball where he stands if he had it.
			/// </summary>
			private void removeFromPitch(FootballerOnField f)
			{
				f.team.footballersOnField.Remove(f);
				foreach (FootballerOnField x in f.team.enemyTeam.footballersOnField)
					if (x.opponent == f) x.removeOpponent();
				if (CurrentState.ball.ownerUnit == f) CurrentState.ball.stop(f.coords);
			}

			#endregion

			#region Shots

			/// <summary>
			/// A shot. Whether it is on target and whether it beats the goalkeeper are drawn from
			/// the shooter's skill against the keeper's and the distance (perks move both), then
			/// steered when a result is asked for; the ball then flies to its end: into the net,
			/// to the keeper, or wide.
			/// </summary>
			public void shoot(FootballerOnField f, ShotSituation situation)
			{
				// The outcome is decided here and stored on the ball; ballArrived applies it when
				// the kick reaches its end.
				TeamOnField team = f.team;
				FootballerOnField keeper = team.enemyTeam.goalkeeper;
				Coords goal = team.enemyGoal;
				double d = f.coords.distanceTo(goal);
				double shooting = f.getCurrentSkill(situation == ShotSituation.HEADER ? Skill.ATHLETICISM : Skill.SHOOTING);
				// The keeper is judged on ONE_ON_ONE closer than 12 and on REACTION beyond that;
				// with no keeper the shot faces a skill of 1.
				double keeping = keeper == null ? 1 : keeper.getCurrentSkill(GMath.Less(d, 12) ? Skill.ONE_ON_ONE : Skill.REACTION);
				double pOn = Geometry.clamp(0.45 + (shooting - 10) * 0.02 - d * 0.008, 0.15, 0.85);
				// Example: shooting 15, keeper 12, distance 20 gives pOn = 0.45 + 0.1 - 0.16 =
				// 0.39 and pGoal = 0.42 - 0.24 + 0.045 = 0.225.
				double pGoal = Geometry.clamp(0.42 - d * 0.012 + (shooting - keeping) * 0.015, 0.04, 0.75);
				switch (situation)
				{
					case ShotSituation.PENALTY:
						pOn = 0.92;
						pGoal = Geometry.clamp(0.8 + (shooting - keeping) * 0.01, 0.6, 0.92);
						if (f.tryPerk(Perk.PENALTIST, 2)) pGoal = GMath.Min(pGoal + 0.1, 0.97);
						if (keeper != null && keeper.tryPerk(Perk.GK_PENALTY_MASTER, 2)) pGoal *= 0.7;
						break;
					case ShotSituation.FREE_KICK:
						if (f.tryPerk(Perk.FREEKICK_MASTER, 2)) { pOn = 0.9; pGoal += 0.2; }
						if (keeper != null && keeper.tryPerk(Perk.GK_FREEKICK_MASTER, 2)) pGoal *= 0.5;
						break;
					case ShotSituation.HEADER:
						if (f.tryPerk(Perk.HEADER, 2)) { pOn = 0.9; pGoal += 0.15; }
						if (keeper != null && keeper.tryPerk(Perk.GK_JUMP_MASTER, 2)) pGoal *= 0.5;
						break;
					default:
						if (GMath.Greater(d, 20) && f.tryPerk(Perk.TERRIBLE_SHOT, 2)) { pOn = 0.9; pGoal += 0.2; }
						if (keeper != null && GMath.Less(d, 12) && keeper.tryPerk(Perk.GK_ONE_ON_ONE_MASTER, 3)) pGoal *= 0.5;
						if (keeper != null && GMath.Greater(d, 18) && keeper.tryPerk(Perk.GK_JUMP_MASTER, 3)) pGoal *= 0.5;
						break;
				}
				if (_steering != null) pGoal = _steering.steer(pGoal, team.teamType, _scores);
				ShotResult result;
				// Up to three draws: on target, then goal, then 30% parried against held.
				if (Random.NextDouble() >= pOn) result = ShotResult.OFF;
				else if (Random.NextDouble() < pGoal) result = ShotResult.GOAL;
				else result = Random.NextDouble() < 0.3 ? ShotResult.PARRIED : ShotResult.SAVED;
				// When the steering wants this side's goals, a miss becomes a goal with a
				// probability equal to the strength.
				if (result == ShotResult.OFF && _steering != null && _steering.steer(0.5, team.teamType, _scores) > 0.5 && Random.NextDouble() < _steering.strength)
					result = ShotResult.GOAL;

				_shots = _shots.add(team.teamType);
				gameEvent(GameEventType.SHOT, team.teamType, f.footballer);
				if (result != ShotResult.OFF)
				{
					// Goals, saves and parries all count as on target.
					_onGoal = _onGoal.add(team.teamType);
					gameEvent(GameEventType.HIT_ON_TARGET, team.teamType, f.footballer).ShowEvent = false;
				}

				// The aim point lies 0.8 past the goal position in the attacking direction. Goals
				// land inside the posts with 0.3 to spare; misses land 2 further, either over the
				// bar (40%) or wide by 0.5 to 4.5 past a post.
				double lineX = goal.X + team.direction * 0.8;
				double half = Configuration.GOAL_WIDTH / 2;
				Coords3d to;
				if (result == ShotResult.GOAL)
					to = new Coords3d(lineX, goal.Y + (Random.NextDouble() * 2 - 1) * (half - 0.3), 0.2 + Random.NextDouble() * 2);
				else if (result == ShotResult.OFF)
				{
					bool over = Random.NextDouble() < 0.4;
					double side = (Random.NextDouble() < 0.5 ? -1 : 1) * (half + 0.5 + Random.NextDouble() * 4);
					to = new Coords3d(lineX + team.direction * 2, goal.Y + (over ? side / 3 : side), over ? Configuration.GOAL_HEIGHT + 0.5 + Random.NextDouble() * 2 : Random.NextDouble());
				}
				else
				{
					Coords at = keeper == null ? goal : keeper.coords;
					// Saved and parried balls stop 0.8 short of the goal, within 1.5 across of the
					// keeper and between the posts.
					to = new Coords3d(goal.X - team.direction * 0.8, Geometry.clamp(at.Y + (Random.NextDouble() * 2 - 1) * 1.5, goal.Y - half, goal.Y + half), 0.3 + Random.NextDouble() * 1.5);
				}
				double speed = situation == ShotSituation.HEADER ? 14 : 24;
				// Headers travel at 14 against 24; the fourth argument is 0.5 for headers, 1.5 for
				// misses and 0.8 otherwise.
				CurrentState.ball.kick(f, to, speed, situation == ShotSituation.HEADER ? 0.5 : (result == ShotResult.OFF ? 1.5 : 0.8), CurveType.DIRECT, KickKind.SHOT);
				CurrentState.ball.shotResult = result;
				f.isScripted = true;
				f.setAttaсkingState();
			}

			/// <summary>A kick reached its end: a shot scores, is held, parried for a corner or goes wide; a cross meets its man, who heads at goal or controls it.</summary>
			public void ballArrived()
			{
				// Only shots and crosses are resolved here; any other kind of kick is left for
				// duels to pick up.
				Ball ball = CurrentState.ball;
				TeamOnField attackers = ball.lastTouchTeam;
				if (ball.kind == KickKind.SHOT)
				{
					ShotResult result = ball.shotResult;
					// The result is reset to NONE before it is acted on, so it cannot apply twice.
					// A NONE result ends in the goal-kick branch.
					ball.shotResult = ShotResult.NONE;
					switch (result)
					{
						case ShotResult.GOAL: goal(attackers, ball.kicker); return;
						case ShotResult.SAVED:
							FootballerOnField keeper = attackers.enemyTeam.goalkeeper;
							if (keeper != null)
							{
								gainPossession(keeper);
								return;
							}
							// A save with no keeper on the pitch counts as a goal.
							goal(attackers, ball.kicker);
							return;
						case ShotResult.PARRIED:
							sound(PlaySound.CROWD_OH);
							corner(attackers);
							return;
						default:
							sound(PlaySound.CROWD_OH, 0.5f);
							setRestart(RestartType.GOAL_KICK, attackers.enemyTeam, attackers.enemyTeam.fieldPoint(5.5, 0), RESTART_TICKS * 2);
							return;
					}
				}
				if (ball.kind == KickKind.CROSS && ball.receiver != null && ball.receiver.team == attackers)
				{
					FootballerOnField receiver = ball.receiver;
					FootballerOnField keeper = attackers.enemyTeam.goalkeeper;
					if (keeper != null && attackers.inEnemyBox(ball.coords.flat()) && keeper.tryPerk(Perk.GK_CORNER_MASTER, 3))
					{
						gainPossession(keeper);
						return;
					}
					FootballerOnField marker = attackers.enemyTeam.nearestTo(ball.coords.flat());
					// Example: receiver within 3 of the ball, athleticism 14 against a close
					// marker's 12: 0.6 + 0.04 - 0.15 = 0.49.
					double duel = GMath.Less(receiver.coords.distanceTo(ball.coords.flat()), 3) ? 0.6 : 0.25;
					if (marker != null && GMath.Less(marker.coords.distanceTo(ball.coords.flat()), 3))
						duel += (receiver.getCurrentSkill(Skill.ATHLETICISM) - marker.getCurrentSkill(Skill.ATHLETICISM)) * 0.02 - 0.15;
					if (receiver.tryPerk(Perk.TARGET_MAN, 3) || receiver.tryPerk(Perk.STRUGGLE_MASTER, 4) || Random.NextDouble() < duel)
					{
						if (attackers.inEnemyBox(receiver.coords) && Random.NextDouble() < 0.7)
						{
							ball.takeBy(receiver);
							// The ball is raised to head height before the header.
							ball.coords.Z = 1.8;
							shoot(receiver, ShotSituation.HEADER);
						}
						else gainPossession(receiver);
						return;
					}
					// If the receiver loses and no marker is within 3, nothing happens and the
					// ball stays loose.
					if (marker != null && GMath.Less(marker.coords.distanceTo(ball.coords.flat()), 3))
					{
						gainPossession(marker);
						marker.knockBallAway();
					}
				}
			}

			/// <summary>
			/// No footballer is credited with an assist for his own pass, or when the passer has
			/// left the pitch. lastPasser is cleared so that the next goal needs a new pass.
			/// </summary>
			private void goal(TeamOnField scorers, FootballerOnField scorer)
			{
				_scores = _scores.add(scorers.teamType);
				_stoppages++;
				FootballerOnField assist = scorers.lastPasser != null && scorers.lastPasser != scorer && scorers.footballersOnField.Contains(scorers.lastPasser) ? scorers.lastPasser : null;
				GameEvent e = gameEvent(GameEventType.Goal, scorers.teamType, scorer == null ? null : scorer.footballer, assist == null ? null : assist.footballer);
				// The score after the goal is stored in the event's two bytes.
				e.FirstByte = (byte)_scores.Home;
				e.SecondByte = (byte)_scores.Guest;
				sound(PlaySound.CROWD_GOAL);
				scorers.lastPasser = null;
				// The conceding side kicks off after GOAL_RESTART_TICKS.
				setRestart(RestartType.KICK_OFF, scorers.enemyTeam, new Coords(Configuration.FIELD_LENGTH / 2, Configuration.FIELD_WIDTH / 2), GOAL_RESTART_TICKS);
			}

			/// <summary>
			/// Counted when awarded. The flag is picked 0.5 inside the corner, on the side of the
			/// ball as seen from this side's attacking direction.
			/// </summary>
			private void corner(TeamOnField team)
			{
				_corners = _corners.add(team.teamType);
				Coords ball = CurrentState.ball.coords.flat();
				double side = team.direction > 0 ? ball.Y - Configuration.FIELD_WIDTH / 2 : Configuration.FIELD_WIDTH / 2 - ball.Y;
				setRestart(RestartType.CORNER, team, team.fieldPoint(Configuration.FIELD_LENGTH - 0.5, side >= 0 ? Configuration.FIELD_WIDTH / 2 - 0.5 : -Configuration.FIELD_WIDTH / 2 + 0.5), RESTART_TICKS * 2);
			}

			/// <summary>A ball over a line: over the side line a throw-in, over a goal line a corner or a goal kick, against the side that touched it last.</summary>
			private void checkBall()
			{
				// An out ball from a shot still in flight is left for ballArrived to judge.
				Ball ball = CurrentState.ball;
				if (!ball.isOut) return;
				if (ball.inFlight && ball.kind == KickKind.SHOT) return;
				// Falls back to the attacking side when nobody has touched the ball yet.
				TeamOnField last = ball.lastTouchTeam ?? CurrentState.teamAttack;
				TeamOnField other = last.enemyTeam;
				Coords at = ball.coords.flat();
				if (at.X < 0 || at.X > Configuration.FIELD_LENGTH)
				{
					// A negative depth means the ball crossed the last toucher's own goal line, so
					// the other side gets a corner; otherwise the other side gets a goal kick.
					bool lastsOwnLine = GMath.Less(last.depth(at), 0);
					if (lastsOwnLine) corner(other);
					else setRestart(RestartType.GOAL_KICK, other, other.fieldPoint(5.5, 0), RESTART_TICKS * 2);
					return;
				}
				// The throw-in spot lies on the touchline crossed, kept at least 1 from either
				// goal line.
				Coords spot = new Coords(Geometry.clamp(at.X, 1, Configuration.FIELD_LENGTH - 1), at.Y < 0 ? 0 : Configuration.FIELD_WIDTH);
				setRestart(RestartType.THROW_IN, other, spot, RESTART_TICKS);
			}

			#endregion

			#region Restarts

			/// <summary>
			/// When no taker is found, nothing is set and play simply goes on. Only a kick-off
			/// moves the ball to the spot at once; for the others it stops where it is until
			/// stepRestart places it.
			/// </summary>
			private void setRestart(RestartType type, TeamOnField team, Coords spot, int ticks)
			{
				Ball ball = CurrentState.ball;
				Restart r = new Restart { type = type, team = team, spot = spot, ticksLeft = ticks };
				switch (type)
				{
					case RestartType.GOAL_KICK: r.taker = team.goalkeeper ?? team.nearestTo(spot); break;
					case RestartType.CORNER:
						// The taker set for the corner side comes from the order, with PASSING
						// given to team.taker as the skill.
						r.taker = team.taker(isLeft(team, spot) ? team.order.LeftCorner : team.order.RightCorner, Skill.PASSING);
						break;
					case RestartType.FREE_KICK:
						r.taker = team.taker(isLeft(team, spot) ? team.order.LeftFreekick : team.order.RightFreekick, Skill.SHOOTING);
						break;
					case RestartType.PENALTY:
						// The first listed penalty taker still on the pitch takes it.
						r.taker = team.footballersOnField.Find(f => team.order.PenaltyList.Contains(f.footballer));
						if (r.taker == null) r.taker = team.taker(null, Skill.SHOOTING);
						break;
					default: r.taker = team.nearestTo(spot); break;
				}
				if (r.taker == null) return;
				_restart = r;
				ball.stop(type == RestartType.KICK_OFF ? spot : ball.coords.flat());
				ball.lastTouchTeam = team;
				CurrentState.teamAttack = team;
				foreach (FootballerOnField f in team.footballersOnField) f.setAttaсkingState();
				foreach (FootballerOnField f in team.enemyTeam.footballersOnField) f.setDefendingState();
			}

			private static bool isLeft(TeamOnField team, Coords spot)
			{
				// Left as seen facing the side's attacking direction.
				return team.direction > 0 ? spot.Y > Configuration.FIELD_WIDTH / 2 : spot.Y < Configuration.FIELD_WIDTH / 2;
			}

			/// <summary>Everyone walks to his place for the set piece; when the time is up and the taker is at the ball, he takes it.</summary>
			private void stepRestart()
			{
				Restart r = _restart;
				Ball ball = CurrentState.ball;
				// The ball is placed when the countdown reaches 6, or 2 for a kick-off. The 1-tick
				// opening kick-off reaches neither and relies on the placement below.
				if (r.ticksLeft == RESTART_TICKS / 2 || (r.type == RestartType.KICK_OFF && r.ticksLeft == 2)) ball.stop(r.spot);
				foreach (FootballerOnField f in allOnField())
				{
					Coords to = restartPlace(r, f);
					f.waypoint = to;
					f.setRunningType(GMath.Greater(f.coords.distanceTo(to), 8) ? RunningType.RUN : RunningType.JOG);
				}
				// The countdown drops on every tick, even while the taker is still walking, so a
				// late taker starts as soon as he arrives.
				if (--r.ticksLeft > 0 || GMath.Greater(r.taker.coords.distanceTo(r.spot), 1.5)) return;
				_restart = null;
				ball.stop(r.spot);
				FootballerOnField taker = r.taker;
				gainPossession(taker);
				sound(PlaySound.WHISTLE, 0.7f);
				switch (r.type)
				{
					case RestartType.PENALTY:
						shoot(taker, ShotSituation.PENALTY);
						break;
					case RestartType.FREE_KICK:
						// Free kicks closer than 28 to goal are shot; farther ones are played as a
						// safe pass.
						if (GMath.Less(taker.coords.distanceTo(r.team.enemyGoal), 28)) shoot(taker, ShotSituation.FREE_KICK);
						else taker.makeReliablePass();
						break;
					case RestartType.CORNER:
						FootballerOnField target = null;
						// The corner goes to the most athletic teammate in the box other than the
						// taker; with nobody there it is passed short.
						foreach (FootballerOnField m in r.team.footballersOnField)
							if (m != taker && r.team.inEnemyBox(m.coords) && (target == null || GMath.Greater(m.getCurrentSkill(Skill.ATHLETICISM), target.getCurrentSkill(Skill.ATHLETICISM))))
								target = m;
						if (target == null) taker.makeReliablePass();
						else
						{
							// The CORNER_MASTER perk gives the target +10 athleticism for 20.
							if (taker.tryPerk(Perk.CORNER_MASTER, 2)) target.skillsMods.add(Skill.ATHLETICISM, 10, 20);
							taker.crossTo(target);
							countPass(r.team);
							r.team.lastPasser = taker;
							taker.setAttaсkingState();
						}
						break;
					case RestartType.GOAL_KICK:
						if (taker.isGoalkeeper && taker.tryPerk(Perk.GK_KICK_FROM_GOAL_MASTER, 2))
						{
							// With the perk, the keeper plays a Voronoi-based pass aimed toward
							// the enemy goal; otherwise, or with no pass found, he clears.
							r.team.teamLogic.voronoiEdges = CurrentState.decisionSystem.calcVoronoiForAllField(r.team.enemyTeam.footballersOnField);
							PassDecision pass = CurrentState.decisionSystem.getPassByEvaluatingFunction(taker, CurrentState.decisionSystem.ratePassPointByDistanceToGate);
							if (pass != null) { taker.passTo(pass); break; }
						}
						taker.knockBallAway();
						break;
					default:
						taker.makeReliablePass();
						break;
				}
			}

			/// <summary>Where a footballer stands for a set piece.</summary>
			private Coords restartPlace(Restart r, FootballerOnField f)
			{
				// Places are recomputed every restart tick, so they follow any change to tactical
				// positions.
				if (f == r.taker)
				{
					// The taker stands just behind the ball, on his own side of it.
					Coords own = f.team.ownGoal;
					double d = GMath.Max(r.spot.distanceTo(own), 0.1);
					// Exactly 0.5 from the spot on the line toward his own goal; the 0.1 floor
					// avoids a division by zero when the spot is on that goal.
					return new Coords(r.spot.X + (own.X - r.spot.X) / d * 0.5, r.spot.Y + (own.Y - r.spot.Y) / d * 0.5);
				}
				bool attacking = f.team == r.team;
				Coords place = f.team.teamLogic.tacticalPosition(f, attacking && r.type != RestartType.KICK_OFF);
				switch (r.type)
				{
					case RestartType.KICK_OFF:
						// Everyone in his own half, the defending side out of the centre circle.
						double depth = GMath.Min(f.team.depth(place), Configuration.FIELD_LENGTH / 2 - (attacking ? 1 : 9.5));
						return f.team.fieldPoint(depth, f.team.direction > 0 ? place.Y - Configuration.FIELD_WIDTH / 2 : Configuration.FIELD_WIDTH / 2 - place.Y);
					case RestartType.CORNER:
						if (f.isGoalkeeper) return place;
						// Both sides crowd the box: the tallest-skilled attackers and all but one defender.
						int i = f.team.footballersOnField.IndexOf(f);
						TeamOnField box = attacking ? f.team.enemyTeam : f.team;
						if (!attacking || f.isForward || Position.GetPrimaryPosition(f.position) == Positions.DC)
							return box.fieldPoint(6 + (i % 3) * 3.5, ((i * 7) % 15) - 7);
						return place;
					case RestartType.PENALTY:
						// The defending keeper stands 0.5 off his line, centred.
						if (f.isGoalkeeper && !attacking) return r.team.enemyTeam.fieldPoint(0.5, 0);
						if (f.isGoalkeeper) return place;
						TeamOnField defending = attacking ? f.team.enemyTeam : f.team;
						// Everyone else lines up 2 to 6 beyond the penalty area depth of the
						// defending side, spread by index across -15..10.
						return defending.fieldPoint(Configuration.PENALTY_AREA_DEPTH + 2 + (f.team.footballersOnField.IndexOf(f) % 3) * 2, (f.team.footballersOnField.IndexOf(f) * 5) % 30 - 15);
					default:
						// Defenders closer than 9.15 to the spot are pushed out along the line
						// from the spot to exactly 9.15. Example: one standing 5 away is moved to
						// 9.15 in the same direction.
						if (!attacking && GMath.Less(place.distanceTo(r.spot), 9.15))
						{
							double dd = GMath.Max(place.distanceTo(r.spot), 0.1);
							return new Coords(r.spot.X + (place.X - r.spot.X) / dd * 9.15, r.spot.Y + (place.Y - r.spot.Y) / dd * 9.15);
						}
						return place;
				}
			}

			#endregion
		}
	}
}
