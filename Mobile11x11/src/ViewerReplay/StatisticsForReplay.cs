/*
 * Keeps the match statistics shown with a replay as home and guest Scores pairs, built from live
 * Statistics or read from a stream. Serialize writes each pair home first, then guest, in the same
 * order the stream constructor reads them. Accurate passes are stored as a rounded percentage of
 * each side's passes, not as counts.
 */
using System.IO;
using Library11x11;
using UnityEngine;

namespace ViewerReplay
{
	public class StatisticsForReplay
	{
		public StatisticsForReplay(Statistics stats)
		{
			_scores = new Scores(stats.Scores);
			_shots = new Scores(stats.Shots);
			_shotsOnGoal = new Scores(stats.ShotsOnGoal);
			_corners = new Scores(stats.Corners);
			_fouls = new Scores(stats.Fouls);
			_ballPossession = new Scores(stats.BallPossession);
			_yellowCards = new Scores(stats.YellowCards);
			_redCards = new Scores(stats.RedCards);
			// For example, 45 accurate out of 60 passes gives RoundToInt(75f) = 75. With zero
			// passes on a side, the float division gives NaN or infinity rather than throwing.
			_accuratePasses = new Scores(
				Mathf.RoundToInt(stats.AccuratePasses.Home * 100f / stats.AllPasses.Home),
				Mathf.RoundToInt(stats.AccuratePasses.Guest * 100f / stats.AllPasses.Guest));
		}

		public StatisticsForReplay(BinaryReader br)
		{
			// Arguments are evaluated left to right, so each pair's first read is home and its
			// second is guest, matching Serialize.
			_scores = new Scores(br.ReadInt32(), br.ReadInt32());
			_shots = new Scores(br.ReadInt32(), br.ReadInt32());
			_shotsOnGoal = new Scores(br.ReadInt32(), br.ReadInt32());
			_corners = new Scores(br.ReadInt32(), br.ReadInt32());
			_fouls = new Scores(br.ReadInt32(), br.ReadInt32());
			_ballPossession = new Scores(br.ReadInt32(), br.ReadInt32());
			_yellowCards = new Scores(br.ReadInt32(), br.ReadInt32());
			_redCards = new Scores(br.ReadInt32(), br.ReadInt32());
			_accuratePasses = new Scores(br.ReadInt32(), br.ReadInt32());
		}

		private Scores _scores;
		/// <summary>
		/// Only Scores has a setter, so the score can be replaced after construction while the
		/// other pairs stay fixed.
		/// </summary>
		public Scores Scores
		{
			get { return _scores; }
			set { _scores = value; }
		}

		private Scores _shots;
		public Scores Shots
		{
			get { return _shots; }
		}

		private Scores _shotsOnGoal;
		public Scores ShotsOnGoal
		{
			get { return _shotsOnGoal; }
		}

		private Scores _corners;
		public Scores Corners
		{
			get { return _corners; }
		}

		private Scores _fouls;
		public Scores Fouls
		{
			get { return _fouls; }
		}

		private Scores _ballPossession;
		public Scores BallPossession
		{
			get { return _ballPossession; }
		}

		private Scores _yellowCards;
		public Scores YellowCards
		{
			get { return _yellowCards; }
		}

		private Scores _redCards;
		public Scores RedCards
		{
			get { return _redCards; }
		}

		private Scores _accuratePasses;
		public Scores AccuratePasses
		{
			get { return _accuratePasses; }
		}

		public void Serialize(BinaryWriter bw)
		{
			bw.Write(_scores.Home);
			bw.Write(_scores.Guest);
			bw.Write(_shots.Home);
			bw.Write(_shots.Guest);
			bw.Write(_shotsOnGoal.Home);
			bw.Write(_shotsOnGoal.Guest);
			bw.Write(_corners.Home);
			bw.Write(_corners.Guest);
			bw.Write(_fouls.Home);
			bw.Write(_fouls.Guest);
			bw.Write(_ballPossession.Home);
			bw.Write(_ballPossession.Guest);
			bw.Write(_yellowCards.Home);
			bw.Write(_yellowCards.Guest);
			bw.Write(_redCards.Home);
			bw.Write(_redCards.Guest);
			bw.Write(_accuratePasses.Home);
			bw.Write(_accuratePasses.Guest);
		}
	}
}
