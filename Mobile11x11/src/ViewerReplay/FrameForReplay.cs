/*
 * Converts a live match Frame into a replay frame that refers to footballers by byte IDs, and
 * writes or reads that frame with BinaryWriter and BinaryReader. Events are split into perk, game
 * and sound wrappers. Serialize writes each kind as a count-prefixed group in that order, and the
 * reader constructor reads the groups back in the same order. After a round trip, events are
 * therefore grouped by kind rather than kept in their original order. Fixed fields follow: player
 * coordinates, the ball holder, the referee, ball position and spin, the score and the game
 * seconds. PenaltyShootoutFrameForReplay appends two attempt lists. The stream carries no type
 * tag, so the reader must pick the matching class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ProtoBuf;

using Library11x11;
using Mobile11x11;

namespace ViewerReplay
{
    public class FrameForReplay
    {
        /// <summary>
        /// Holds only the replay wrapper types created in the constructors. Serialize writes
        /// nothing for any other event type.
        /// </summary>
        private List<AbstractGameEvent> _gameEvents;
        private Dictionary<byte, Coords> _footballersCoords;
        private byte _footballerWithBallId;
        private Coords _refereeCoords;
        private Coords3d _ballCoords;
        private Coords3d _ballSpin;
        private Scores _scores;
        private int _curSeconds;

        public FrameForReplay(Frame source)
        {
            _gameEvents = new List<AbstractGameEvent>();
            foreach (AbstractGameEvent ev in source.GameEvents)
            {
                // PerkEvent is tested first, so an event that is both a PerkEvent and a GameEvent
                // goes to the perk wrapper. Anything that is neither is handed on as a PlaySound.
                if (ev is PerkEvent)
                    _gameEvents.Add(new PerkEventForReplay(ev as PerkEvent));
                else
                    if (ev is GameEvent)
                        _gameEvents.Add(new GameEventForReplay(ev as GameEvent));
 
                    else
                        _gameEvents.Add(new SoundEventForReplay(ev as PlaySound));
 
            }
            _footballersCoords = new Dictionary<byte, Coords>();
            foreach (KeyValuePair<Footballer, Coords> pair in source.FootballersCoords)
            {
                byte footballerId = FootballerForReplay.GetId(pair.Key);
                // A duplicate ID is logged together with the footballer's team type, position and
                // number. Dictionary.Add then throws ArgumentException, so two footballers that
                // map to the same byte ID stop the conversion.
                if (_footballersCoords.ContainsKey(footballerId))
                {
                    UnityEngine.Debug.LogFormat("<color=red>_footballersCoords.ContainsKey(footballerId) key = {0}</color>" , FootballerForReplay.GetId(pair.Key));
                    UnityEngine.Debug.LogError(pair.Key.TeamType + " " + pair.Key.Position + " " + pair.Key.Number);
                }
                _footballersCoords.Add(footballerId, pair.Value);
            }

            // When no footballer has the ball, the ID stays at the byte default of 0.
            if (source.FootballerWithBall != null)
                _footballerWithBallId = FootballerForReplay.GetId(source.FootballerWithBall);
            _refereeCoords = new Coords(source.refereeCoords);
            // Ball position and spin are copied component by component into new Coords3d values.
            _ballCoords = new Coords3d(source.ballCoords.X, source.ballCoords.Y, source.ballCoords.Z);
            _ballSpin = new Coords3d(source.ballSpin.X, source.ballSpin.Y, source.ballSpin.Z);
            _scores = new Scores(source.scores);
            _curSeconds = source.currentGameSeconds;
        }
        public FrameForReplay(System.IO.BinaryReader br)
        {
            _gameEvents = new List<AbstractGameEvent>();
            // The read order must match Serialize exactly: perk, game and sound groups, then
            // coordinates, then the fixed fields. Any mismatch shifts every later read.
            int n = br.ReadInt32();
            for (int i = 0; i < n; i++)
            {
                _gameEvents.Add(new PerkEventForReplay(br));
            }
            n = br.ReadInt32();
            for (int i = 0; i < n; i++)
            {
                _gameEvents.Add(new GameEventForReplay(br));
            }
            n = br.ReadInt32();
            for (int i = 0; i < n; i++)
            {
                _gameEvents.Add(new SoundEventForReplay(br));
            }
            _footballersCoords = new Dictionary<byte, Coords>();
            n = br.ReadInt32();
            for (int i = 0; i < n; i++)
            {
                byte id = br.ReadByte();
                // This uses the indexer rather than Add, so a repeated ID in the stream overwrites
                // the earlier entry instead of throwing.
                _footballersCoords[id] = new Coords(br.ReadDouble(), br.ReadDouble());
            }
            // The stored ball-holder ID is read back as written, including 0 when nobody had the
            // ball.
            _footballerWithBallId = br.ReadByte();
            _refereeCoords = new Coords(br.ReadDouble(), br.ReadDouble());
            _ballCoords = new Coords3d(br.ReadDouble(), br.ReadDouble(), br.ReadDouble());
            _ballSpin = new Coords3d(br.ReadDouble(), br.ReadDouble(), br.ReadDouble());
            _scores = new Scores(br.ReadInt32(), br.ReadInt32());
            _curSeconds = br.ReadInt32();
        }

        public List<AbstractGameEvent> GameEvents { get { return _gameEvents; } }
        public Dictionary<byte, Coords> FootballersCoords { get { return _footballersCoords; } }
        public byte FootballerWithBallId { get { return _footballerWithBallId; } }
        public Coords RefereeCoords { get { return _refereeCoords; } }
        public Coords3d BallCoords { get { return _ballCoords; } }
        public Coords3d BallSpin { get { return _ballSpin; } }
        public Scores Scores { get { return _scores; } }
        public int CurrentSeconds { get { return _curSeconds; } }

        public virtual void Serialize(System.IO.BinaryWriter bw)
        {
            // Events are grouped by concrete type so each group can be written with its own count,
            // which the reader relies on.
            List<PerkEventForReplay> perkEvents = new List<PerkEventForReplay>();
            List<GameEventForReplay> gameEvents = new List<GameEventForReplay>();
            List<SoundEventForReplay> soundEvents = new List<SoundEventForReplay>();
            foreach (AbstractGameEvent ev in _gameEvents)
            {
                if (ev is PerkEventForReplay)
                    perkEvents.Add((PerkEventForReplay)ev);
                else
                    if (ev is GameEventForReplay)
                        gameEvents.Add((GameEventForReplay)ev);
                      else
                        if (ev is SoundEventForReplay)
                          soundEvents.Add((SoundEventForReplay)ev);   
            }
            bw.Write(perkEvents.Count);
            foreach (PerkEventForReplay ev in perkEvents)
                ev.Serialize(bw);
            bw.Write(gameEvents.Count);
            foreach (GameEventForReplay ev in gameEvents)
                ev.Serialize(bw);
            bw.Write(soundEvents.Count);
            foreach (SoundEventForReplay ev in soundEvents)
                ev.Serialize(bw);
            // Each footballer entry takes 17 bytes: one ID byte plus two 8-byte doubles. With 22
            // players the block is 4 + 22 × 17 = 378 bytes.
            bw.Write(_footballersCoords.Count);
            foreach (KeyValuePair<byte, Coords> c in _footballersCoords)
            {
                bw.Write(c.Key);
                bw.Write(c.Value.X);
                bw.Write(c.Value.Y);
            }
            // The fixed tail is the holder byte, eight doubles (referee X/Y, ball X/Y/Z, spin
            // X/Y/Z), the two score values and the seconds. The reader takes the scores and the
            // seconds as Int32.
            bw.Write(_footballerWithBallId);
            bw.Write(_refereeCoords.X);
            bw.Write(_refereeCoords.Y);
            bw.Write(_ballCoords.X);
            bw.Write(_ballCoords.Y);
            bw.Write(_ballCoords.Z);
            bw.Write(_ballSpin.X);
            bw.Write(_ballSpin.Y);
            bw.Write(_ballSpin.Z);
            bw.Write(_scores.Home);
            bw.Write(_scores.Guest);
            bw.Write(_curSeconds);
        }
    }

    /// <summary>
    /// A frame from a penalty shootout. It adds each team's attempt results after the ordinary
    /// frame data.
    /// </summary>
    public class PenaltyShootoutFrameForReplay : FrameForReplay
    {
        private List<bool> _homeTeamAttempts;
        private List<bool> _guestTeamAttempts;

        public PenaltyShootoutFrameForReplay(PenaltyShootoutFrame source) :
            base(source as Frame)
        {
            // The attempt lists are copied into new lists rather than shared with the source
            // frame.
            _homeTeamAttempts = new List<bool>(source.homeTeamAttempts);
            _guestTeamAttempts = new List<bool>(source.guestTeamAttempts);
        }
        public PenaltyShootoutFrameForReplay(System.IO.BinaryReader br) :
            base(br) 
        {
            // The base constructor has already consumed the ordinary frame fields, so the stream
            // position is now at the home attempt count.
            _homeTeamAttempts = new List<bool>();
            int n = br.ReadInt32();
            for (int i = 0; i < n; i++)
            {
                _homeTeamAttempts.Add(br.ReadBoolean());
            }
            _guestTeamAttempts = new List<bool>();
            n = br.ReadInt32();
            for (int i = 0; i < n; i++)
            {
                _guestTeamAttempts.Add(br.ReadBoolean());
            }
        }

        public List<bool> HomeTeamAttempts { get { return _homeTeamAttempts; } }
        public List<bool> GuestTeamAttempts { get { return _guestTeamAttempts; } }

        /// <summary>
        /// Base fields come first, then each team's count followed by one byte per attempt. For
        /// example, three home attempts take 4 + 3 = 7 bytes.
        /// </summary>
        public override void Serialize(System.IO.BinaryWriter bw)
        {
            base.Serialize(bw);
            bw.Write(_homeTeamAttempts.Count);
            foreach (bool res in _homeTeamAttempts)
                bw.Write(res);
            bw.Write(_guestTeamAttempts.Count);
            foreach (bool res in _guestTeamAttempts)
                bw.Write(res);
        }
    }
}
