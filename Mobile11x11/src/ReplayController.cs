/*
 * Keeps an on-disk library of recorded matches. It consists of an XML index of ReplayData entries
 * under GlobalPaths.ExternalPath/Replays, plus one binary .replay file per match named by its id.
 * During a match AddTimeToReplay builds up a MatchRecordForReplay, and StopReplayRecord serializes
 * it either inline or on a worker thread. OnSaveFinish then appends an index entry, trims the
 * library to MAX_REPLAY_COUNT and rewrites the index. LoadReplayById reads a file back into the
 * same _record field on a worker thread. Workers only set _saveDone, _loadDone and _error, and
 * OnUpdate, registered with the Preloader, polls those flags and runs the finish handlers.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using Library11x11;
using Mobile11x11;
using UnityEngine;
using ViewerReplay;
using Viewer;
using System.IO;
using System.Xml;


public class ReplayController
	{
		/// <summary>
		/// Index entries in the order they were added; each new id is the last id plus one, so
		/// index 0 is the oldest and the last element holds the highest id.
		/// </summary>
		List<ReplayData> _replays;

		/// <summary>
		/// The match being recorded, or the one just loaded by LoadReplayById; null between
		/// recordings.
		/// </summary>
		private MatchRecordForReplay _record;

		private List<MatchRecordForReplay> _records;

		/// <summary>
		/// Upper bound on kept replays; RemoveOldReplays drops the oldest entries above it.
		/// </summary>
		private readonly int MAX_REPLAY_COUNT = 10;

		/// <summary>
		/// Match type captured when the record is created, copied into the index entry on save.
		/// </summary>
		private eMatchType _type;

		/// <summary>
		/// Id being loaded, kept so OnLoadFinish can delete the matching file and index entry if
		/// loading fails.
		/// </summary>
		private int _currentId = 0;

		/// <summary>
		/// Completion flags set by worker threads and cleared by OnUpdate once handled; _error is
		/// empty after success and holds the failure text otherwise.
		/// </summary>
		private bool _saveDone = false;
		private bool _loadDone = false;
		private string _error;

		/// <summary>
		/// Caller-supplied callbacks, each cleared after it runs so it fires once.
		/// </summary>
		private Action _onSaveFinish;
		private Action<string> _onLoadFinish;

		/// <summary>
		/// Ensures the Replays folder exists and loads the index if present; without data.xml the
		/// list starts empty.
		/// </summary>
		public ReplayController()
		{
			_replays = new List<ReplayData> ();

			if (!Directory.Exists (GlobalPaths.ExternalPath + "/Replays"))
			{
				Directory.CreateDirectory (GlobalPaths.ExternalPath + "/Replays");
			}

			if (File.Exists(GlobalPaths.ExternalPath + "/Replays/data.xml"))
			{
				InitFromFile(GlobalPaths.ExternalPath + "/Replays/data.xml");
			}
		}

		public List<ReplayData> Replays { get { return _replays; } }

		/// <summary>
		/// Id of the newest entry, or -1 when there are none.
		/// </summary>
		public int LastReplayId { get { return _replays.Count == 0 ? -1 : _replays [_replays.Count - 1].Id; } }

		/// <summary>
		/// Id for the next saved replay: the last entry's id plus one, or 0 when empty. For
		/// example, entries with ids 3 to 12 give 13. Both the file path in StopReplayRecord and
		/// the entry built in OnSaveFinish read it, so the list must not change between the two.
		/// </summary>
		private int NextId
		{
			get {
				int curIndex = 0;
				if (_replays.Count > 0)
				{
					curIndex = _replays [_replays.Count - 1].Id + 1;
				}
				return curIndex ;
			}
		}

		/// <summary>
		/// Deletes the whole folder, index and replay files alike, then recreates it empty; no
		/// REPLAYS_UPDATED event is raised here.
		/// </summary>
		public void Clear()
		{
			Directory.Delete (GlobalPaths.ExternalPath + "/Replays", true);
			Directory.CreateDirectory (GlobalPaths.ExternalPath + "/Replays");
			_replays.Clear ();
		}

		/// <summary>
		/// Loads the index with external resource resolution off; a document that fails to parse is
		/// logged and ignored. Entries whose ReplayData constructor throws are collected, then
		/// their .replay files are deleted and their nodes removed, so the saved index keeps only
		/// entries that parse.
		/// </summary>
		private void InitFromFile(string path)
		{
			var document = new XmlDocument();
			document.XmlResolver = null;
			try
			{
				document.Load(path);
			}
			catch (XmlException e)
			{
				Debug.LogWarningFormat("Unable to load replays index - {0}", e.Message);
				return;
			}
			var rootXml = document.SelectSingleNode("Replays");
			if (rootXml == null)
				return;
            // Bad entries are removed after enumeration rather than inside it, since removing
            // children while walking ChildNodes would disturb the iteration.
            List<XmlElement> list = new List<XmlElement>();
			foreach (XmlElement child in rootXml.ChildNodes)
			{
                try
                {
                    _replays.Add(new ReplayData(child));
                }
                catch (Exception e)
                {
                    Debug.LogWarningFormat("Unable to load replay - {0}", e.Message);
                    list.Add(child);
                }
			}

            if (list.Count > 0)
            {
                foreach (var element in list)
                {
                    // A missing or undeletable file is ignored; the node is removed either way.
                    try
                    {
                        var _id = element.GetAttribute("ID");
                        File.Delete(GlobalPaths.ExternalPath + "/Replays/" + _id + ".replay");
                    }
                    catch (Exception)
                    {
                    }

                    rootXml.RemoveChild(element);
                }

                // data.xml is rewritten only when something was dropped.
                document.Save(path);
            }
		}

		/// <summary>
		/// Linear search by id; null when no entry matches.
		/// </summary>
		public ReplayData ReplayDataById(int id)
		{
			foreach (var data in _replays)
			{
				if (data.Id == id)
					return data;
			}
			return null;
		}


        /// <summary>
        /// Drops the record so the next AddTimeToReplay starts a fresh one.
        /// </summary>
        public void ClearCurrentRecord()
        {
            _record = null;
        }

		/// <summary>
		/// Appends one played period to the current record and creates the record on the first call
		/// of a match. The two indices place the match in its mode: country and stage for world
		/// tour, division and tour for championship, league number for leagues, tour id and user
		/// stage for PvP tournaments, and 0 otherwise. LocalTeamIsHome and FieldIndex are refreshed
		/// on every call, so the last call's values are the ones saved.
		/// </summary>
		public void AddTimeToReplay(TimeRecord time)
		{
			if (_record == null)
			{
				int Index1 = 0;
				int Index2 = 0;
                eMatchType _eMatchType = Globals.Instance.State.CurrentMatch.Opponent.Type;
				switch (_eMatchType)
				{
				case eMatchType.WORLD_TOUR:
                    WTTournamentData lastTournament = Globals.Instance.State.WorldTour.LastTournament;
                    Index1 = lastTournament.Country.CountryId;
                    Index2 = (int)lastTournament.CurrentStage;
					break;
				case eMatchType.CHAMPIONSHIP:
				case eMatchType.CHAMPIONSHIP_REPLAY:
                    Championship championship = Globals.Instance.State.Championship;
                    Index1 = championship.CurrentDivision.Number;
                    Index2 = championship.CurrentDivision.CurrentTour;
					break;
				case eMatchType.PVP_LEAGUE:
                case eMatchType.FAKE_PVP_LEAGUE:
                    Index1 = Globals.Instance.State.LeagueManager.CurrentLeagueParam.LeagueNumber;
                    Index2 = 0;
					break;
				case eMatchType.PVP_TOURNAMENT:
                    Index1 = Globals.Instance.State.PvPTournamentManager.GetCurrentTourParams().id;
                    Index2 = (int)Globals.Instance.State.PvPTournamentManager.TournamentData.UserCurrentState.userStage;
					break;
				default:
					Index1 = Index2 = 0;
					break;
				}
                _record = new MatchRecordForReplay(_eMatchType, Index1, Index2);
                _type = Globals.Instance.State.CurrentMatch.Opponent.Type;
			}

			_record.LocalTeamIsHome = DataController.Instance.LocalTeamIsHome;
			_record.FieldIndex = Globals.Instance.State.FieldIndex;
			_record.AddTime(time);
		}
			
		/// <summary>
		/// Overwrites the score of the latest period present (extra time, else second half, else
		/// first) with 3:0 for the local team; for example, a local team playing away gets
		/// Scores(0, 3). This needs a current record.
		/// </summary>
		public void SetTechnicalVictory()
		{
			Scores score = new Scores(DataController.Instance.LocalTeamIsHome ? 3 : 0, DataController.Instance.LocalTeamIsHome ? 0 : 3);
			if (CurrentRecord.AllTimes.ContainsKey(TimeNumber.EXTRA_TIME))
				CurrentRecord.AllTimes[TimeNumber.EXTRA_TIME].Stats.Scores = score;
			else if (CurrentRecord.AllTimes.ContainsKey(TimeNumber.SECOND_TIME))
				CurrentRecord.AllTimes[TimeNumber.SECOND_TIME].Stats.Scores = score;
			else
				CurrentRecord.AllTimes[TimeNumber.FIRST].Stats.Scores = score;
		}

		/// <summary>
		/// Saves the current record to &lt;NextId&gt;.replay. Without a callback the save runs
		/// inline and OnSaveFinish follows at once. With a callback a preloader is shown and the
		/// save runs on a new thread while OnUpdate polls for completion.
		/// </summary>
		public void StopReplayRecord(Action onSaveFinish = null)
		{
			if (_record == null)
			{
				Debug.LogError("StartReplayRecord before StopReplayRecord");
				return;
			}
			var path = GlobalPaths.ExternalPath + "/Replays/" + NextId +  ".replay";
			if (onSaveFinish == null) 
			{
				SaveMatchRecord (path, _record, ref _saveDone, ref _error);
				// SaveMatchRecord has just set _saveDone; clearing it stops OnUpdate from running
				// OnSaveFinish a second time.
				_saveDone = false;
				OnSaveFinish ();
			} 
			else 
			{
				_onSaveFinish = onSaveFinish;
				// OnUpdate is registered as the preloader's update callback; it notices _saveDone
				// and finishes the save.
				Preloader.Instance.Show (string.Empty, OnUpdate);
				var thread = new Thread (delegate() 
					{
						// The fields are passed by ref, so the worker writes _saveDone and _error
						// straight into this controller.
						SaveMatchRecord (path, _record, ref _saveDone, ref _error);
					});
				thread.Start();
			}
		}

		/// <summary>
		/// Polled through the preloader. Each flag is cleared before its handler runs, so one
		/// completion triggers one handler call.
		/// </summary>
		void OnUpdate()
		{
			if (_saveDone)
			{
				_saveDone = false;
				OnSaveFinish ();
			}
			if (_loadDone)
			{
				_loadDone = false;
				OnLoadFinish ();
			}
		}

		/// <summary>
		/// On success it builds the index entry with the local team always in the Home fields,
		/// swapping teams and reversing scores when the local team played away. For example,
		/// FinalScore Home 1, Guest 2 with the local team away is stored as Score(2, 1). On failure
		/// only the error is logged. The record is cleared either way, and the preloader is hidden
		/// only on the callback path that showed it.
		/// </summary>
		void OnSaveFinish()
		{
			if (string.IsNullOrEmpty (_error))
			{
				ReplayData replayData = new ReplayData (NextId);
				replayData.HomeKit = _record.LocalTeamIsHome ?  _record.HomeTeam.KitInfo : _record.GuestTeam.KitInfo;
				replayData.HomeTeamName = _record.LocalTeamIsHome ? _record.HomeTeam.TeamName : _record.GuestTeam.TeamName;
				replayData.HomeCountryID = _record.LocalTeamIsHome ? _record.HomeTeam.CountryId : _record.GuestTeam.CountryId;
                replayData.GuestKit = _record.LocalTeamIsHome ? _record.GuestTeam.KitInfo : _record.HomeTeam.KitInfo;
				replayData.GuestTeamName = _record.LocalTeamIsHome ? _record.GuestTeam.TeamName :  _record.HomeTeam.TeamName;
				replayData.GuestCountryID = _record.LocalTeamIsHome ? _record.GuestTeam.CountryId : _record.HomeTeam.CountryId ;
				replayData.MatchType = _type;
				replayData.Score = _record.LocalTeamIsHome ? _record.FinalScore : new Scores (_record.FinalScore.Guest, _record.FinalScore.Home);
				replayData.PenaltyScore = _record.LocalTeamIsHome ? _record.PenaltyScore : new Scores (_record.PenaltyScore.Guest, _record.PenaltyScore.Home);
				// Display string of the local save time: hours:minutes, then day.month.two-digit
				// year.
				replayData.Date = DateTime.Now.ToString ("HH:mm dd.MM.yy");
				_replays.Add (replayData);
				// Trimming happens before SaveToFile so the written index already reflects it.
				RemoveOldReplays ();
				SaveToFile ();
			} 
			else 
			{
				Debug.LogError ("Can't save replay " + _error);
			}
			_record = null;
			if (_onSaveFinish != null)
			{
				Preloader.Instance.Hide ();
				_onSaveFinish ();
				_onSaveFinish = null;
			}
		}

		/// <summary>
		/// Removes entries from the front, the oldest, until at most MAX_REPLAY_COUNT remain,
		/// deleting each one's file. For example, 11 entries with ids 3 to 13 lose id 3. A failed
		/// delete is logged but the entry is still dropped. REPLAYS_UPDATED is raised only if
		/// something was removed.
		/// </summary>
		void RemoveOldReplays()
		{
			bool changed = false;
			while (_replays.Count > MAX_REPLAY_COUNT)
			{
				try
				{
					File.Delete (GlobalPaths.ExternalPath + "/Replays/"
						+ _replays [0].Id + ".replay");				
				}
				catch (Exception e)
				{
					Debug.LogError (e.Message);
				}
				_replays.RemoveAt (0);
				changed = true;
			}
			if (changed)
				EventManager.Instance.callEvent (InGameEvent.REPLAYS_UPDATED, null);
		}

		/// <summary>
		/// Rebuilds data.xml from scratch out of _replays; any exception is logged and not
		/// rethrown.
		/// </summary>
		void SaveToFile()
		{
			try
			{
				var document = new XmlDocument();
				var rootXml = document.CreateElement("Replays");
				document.AppendChild(rootXml);

				foreach (ReplayData replayData in _replays)
				{
					rootXml.AppendChild (replayData.ToXml (rootXml.OwnerDocument.CreateElement ("Replay")));
				}

				document.Save (GlobalPaths.ExternalPath + "/Replays/data.xml");
			}
			catch (Exception e)
			{
				Debug.LogError (e.Message);
			}
		}

		/// <summary>
		/// Serializes into memory first and writes the bytes in one call. error is cleared at the
		/// start and holds the exception message on failure. done is set in finally, so pollers see
		/// completion on failure too.
		/// </summary>
		static void SaveMatchRecord(string path, MatchRecordForReplay record, ref bool done, ref string error)
		{
			try
			{
				done = false;
				error = string.Empty;
				var stream = new MemoryStream();
				var writer= new BinaryWriter(stream);
				record.Serialize(writer);
				File.WriteAllBytes(path, stream.ToArray());
				writer.Close();
			}
			catch(Exception e)
			{
				error = e.Message;
			}
			finally
			{
				done = true;
			}
		}
			
		/// <summary>
		/// Starts loading &lt;id&gt;.replay into _record on a new thread; onLoadFinish later
		/// receives _error, which is an empty string on success.
		/// </summary>
		public void LoadReplayById(int id, Action<string> onLoadFinish)
		{
			_currentId = id;
			_onLoadFinish = onLoadFinish;
			Preloader.Instance.Show ("loading_replay", OnUpdate);
			var path = GlobalPaths.ExternalPath + "/Replays/" + id +  ".replay";
			var thread = new Thread (delegate() 
				{
					// The record is assigned to _record through out, so a successful load becomes
					// CurrentRecord and a failed one leaves it null.
					LoadMatchRecord (path, out _record, ref _loadDone, ref _error);
				});
			thread.Start();
		}

		/// <summary>
		/// On failure the unreadable file is deleted, its index entry removed and saved, and
		/// REPLAYS_UPDATED raised. The loop breaks right after Remove, so the enumerator is never
		/// advanced over the changed list.
		/// </summary>
		void OnLoadFinish()
		{
			if (!string.IsNullOrEmpty (_error)) 
			{
				Debug.LogError ("Can't load replay " + _error);
				try
				{
					File.Delete (GlobalPaths.ExternalPath + "/Replays/" + _currentId + ".replay");				
				}
				catch (Exception e)
				{
					Debug.LogError (e.Message);
				}
				foreach (var data in _replays)
				{
					if (data.Id == _currentId) 
					{
						_replays.Remove (data);
						SaveToFile ();
						EventManager.Instance.callEvent (InGameEvent.REPLAYS_UPDATED, null);
						break;
					}
				}
			}
			Preloader.Instance.Hide ();
			if (_onLoadFinish != null) 
			{
				_onLoadFinish (_error);
				_onLoadFinish = null;
			}
		}

		/// <summary>
		/// Mirrors SaveMatchRecord, except that on failure error holds the exception's stack trace
		/// rather than its message.
		/// </summary>
		static void LoadMatchRecord(string path, out MatchRecordForReplay record, ref bool done, ref string error)
		{
			try
			{
				done = false;
				error = string.Empty;
				var stream = new MemoryStream(File.ReadAllBytes(path));
				var reader= new BinaryReader(stream);
				record = new MatchRecordForReplay (reader);
				reader.Close();
			}
			catch(Exception e)
			{
				record = null;
				error = e.StackTrace;
			}
			finally
			{
				done = true;
			}
		}

		/// <summary>
		/// Logs when there is no record but still returns null, so callers must check.
		/// </summary>
		public MatchRecordForReplay CurrentRecord
		{
			get 
			{ 
				if (_record == null)
					Debug.LogError ("CurrentRecord is null, call LoadReplayById first");
				return _record; 
			}
		}

	}
