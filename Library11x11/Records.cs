using System.Collections.Generic;

namespace Library11x11
{
	/// <summary>A pair of home and guest counts.</summary>
	public class Scores
	{
		public int Home { get; private set; }
		public int Guest { get; private set; }

		public Scores(int home, int guest)
		{
			Home = home;
			Guest = guest;
		}

		public Scores(Scores other) : this(other.Home, other.Guest) { }

		public int get(TeamType team)
		{
			return team == TeamType.HOME ? Home : Guest;
		}

		/// <summary>A new pair with `count` added to one side.</summary>
		public Scores add(TeamType team, int count = 1)
		{
			return team == TeamType.HOME ? new Scores(Home + count, Guest) : new Scores(Home, Guest + count);
		}
	}

	/// <summary>A match's statistics so far; BallPossession holds percentages, the rest counts.</summary>
	public class Statistics
	{
		public Scores Scores { get; set; }
		public Scores BallPossession { get; set; }
		public Scores Shots { get; set; }
		public Scores ShotsOnGoal { get; set; }
		public Scores Corners { get; set; }
		public Scores Fouls { get; set; }
		public Scores YellowCards { get; set; }
		public Scores RedCards { get; set; }
		public Scores AccuratePasses { get; set; }
		public Scores AllPasses { get; set; }
		public Scores SubstitutionsRemains { get; set; }

		public Statistics()
		{
			Scores = new Scores(0, 0);
			BallPossession = new Scores(50, 50);
			Shots = new Scores(0, 0);
			ShotsOnGoal = new Scores(0, 0);
			Corners = new Scores(0, 0);
			Fouls = new Scores(0, 0);
			YellowCards = new Scores(0, 0);
			RedCards = new Scores(0, 0);
			AccuratePasses = new Scores(0, 0);
			AllPasses = new Scores(0, 0);
			SubstitutionsRemains = new Scores(Configuration.MaxSubstitutions, Configuration.MaxSubstitutions);
		}

		public Statistics(Statistics other)
		{
			Scores = other.Scores;
			BallPossession = other.BallPossession;
			Shots = other.Shots;
			ShotsOnGoal = other.ShotsOnGoal;
			Corners = other.Corners;
			Fouls = other.Fouls;
			YellowCards = other.YellowCards;
			RedCards = other.RedCards;
			AccuratePasses = other.AccuratePasses;
			AllPasses = other.AllPasses;
			SubstitutionsRemains = other.SubstitutionsRemains;
		}
	}

	/// <summary>Something that happened at a frame.</summary>
	public abstract class AbstractGameEvent
	{
		protected GameEventType _eventType;

		public GameEventType EventType { get { return _eventType; } }
	}

	/// <summary>
	/// A match event: who started it, at which minute, and two bytes of payload (for a goal, the
	/// score after it, home first).
	/// </summary>
	public class GameEvent : AbstractGameEvent
	{
		public byte Minute { get; set; }
		public bool AdditionalTime { get; set; }
		public TeamType InitiatorTeam { get; set; }
		public Footballer FirstFootballer { get; set; }
		public Footballer SecondFootballer { get; set; }
		public byte FirstByte { get; set; }
		public byte SecondByte { get; set; }
		/// <summary>Whether the viewer shows the event in its timeline and messages.</summary>
		public bool ShowEvent { get; set; }

		public GameEvent(GameEventType type)
		{
			_eventType = type;
			ShowEvent = true;
		}
	}

	/// <summary>A perk that fired for a footballer, with its level.</summary>
	public class PerkEvent : AbstractGameEvent
	{
		public Footballer Footballer { get; private set; }
		public Pair<Perk, int> Perk { get; private set; }

		public PerkEvent(Footballer footballer, Perk perk, int level)
		{
			_eventType = GameEventType.PERK;
			Footballer = footballer;
			Perk = new Pair<Perk, int>(perk, level);
		}
	}

	/// <summary>A sound the viewer plays at this frame (whistle, crowd).</summary>
	public class PlaySound : AbstractGameEvent
	{
		public const string WHISTLE = "whistle";
		public const string LONG_WHISTLE = "whistle_long";
		public const string CROWD_GOAL = "crowd_goal";
		public const string CROWD_OH = "crowd_oh";
		public const string KICK = "kick";

		public string SoundType { get; private set; }
		public float Volume { get; private set; }

		public PlaySound(string soundType, float volume = 1f)
		{
			_eventType = GameEventType.PLAY_SOUND;
			SoundType = soundType;
			Volume = volume;
		}
	}

	/// <summary>
	/// The state of the match at one key frame: every footballer on the pitch, the ball, the
	/// referee, who holds the ball, the score, the clock of the period in game seconds, and the
	/// events of the moment.
	/// </summary>
	public class Frame
	{
		public Dictionary<Footballer, Coords> FootballersCoords = new Dictionary<Footballer, Coords>();
		public Footballer FootballerWithBall;
		public Coords refereeCoords;
		public Coords3d ballCoords;
		public Coords3d ballSpin;
		public Scores scores;
		public int currentGameSeconds;
		public List<AbstractGameEvent> GameEvents = new List<AbstractGameEvent>();
	}

	/// <summary>A frame of the shoot-out, with each side's kicks so far (true = scored).</summary>
	public class PenaltyShootoutFrame : Frame
	{
		public List<bool> homeTeamAttempts = new List<bool>();
		public List<bool> guestTeamAttempts = new List<bool>();
	}

	/// <summary>
	/// One generated period: its key frames, the match statistics after it, the added minutes,
	/// every footballer's stamina at its end and its game events.
	/// </summary>
	public class TimeRecord
	{
		public TimeNumber TimeNumber { get; set; }
		public List<Frame> Frames { get; set; }
		public Statistics Stats { get; set; }
		public byte AddedMinutes { get; set; }
		public List<Pair<Footballer, double>> FootballersStamina { get; set; }
		public List<GameEvent> GameEvents { get; set; }

		public TimeRecord(TimeNumber number)
		{
			TimeNumber = number;
			Frames = new List<Frame>();
			FootballersStamina = new List<Pair<Footballer, double>>();
			GameEvents = new List<GameEvent>();
		}
	}

	/// <summary>The shoot-out period: its frames are PenaltyShootoutFrames and it keeps the kicks of each side.</summary>
	public class PenaltyShootoutRecord : TimeRecord
	{
		public List<bool> homeTeamAttempts = new List<bool>();
		public List<bool> guestTeamAttempts = new List<bool>();

		public PenaltyShootoutRecord() : base(TimeNumber.PENALTY_TIME) { }
	}
}
