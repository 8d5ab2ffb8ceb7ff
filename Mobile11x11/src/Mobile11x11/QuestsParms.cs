/*
 * Configuration store for quests. It holds the quest descriptions, the price stages for paid
 * quests and the dependencies that gate paid quests.
 */
using System.Collections.Generic;

namespace Mobile11x11
{
	public class QuestsParms
	{
		List<QuestInfo> _questInfos;
		List<PaidQuestStage> _paidQuestStages;
		List<Dependency> _paidQuestDependencies;

		public QuestsParms()
		{
			_questInfos = new List<QuestInfo>();
			_paidQuestStages = new List<PaidQuestStage>();
			_paidQuestDependencies = new List<Dependency>();
		}

		public int PaidQuestsCount
		{
			// The number of stages is also the cap on paid quests used by
			// Quests.IsPaidQuestsAvailable.
			get { return _paidQuestStages.Count; }
		}

		public List<Dependency> PaidQuestDependencies
		{
			get { return _paidQuestDependencies; }
		}

		public QuestInfo GetInfoById( int id )
		{
			return _questInfos.Find( ( QuestInfo q ) => { return q.Id == id; } );
		}

		public void AddQuestInfo( int id, string name, string target, string icon, bool hasCounter, bool isPaid, int priority, bool hasTimer, string googleId, int progressToShow )
		{
			QuestInfo qi = new QuestInfo( id, name, target, icon, hasCounter, isPaid, priority, hasTimer, googleId, progressToShow );
			_questInfos.Add( qi );
		}

		public void AddPaidQuestStage( PaidQuestStage pqs )
		{
			_paidQuestStages.Add( pqs );
		}

		public PaidQuestStage GetPaidQuestStage( int count )
		{
			// An exact match comes first; if there is none, the first stage in list order with a
			// larger Count; if there is none, the last stage. With stage counts 1, 3, 5, a count
			// of 2 gives the stage for 3 and a count of 7 gives the stage for 5. An empty list
			// throws ArgumentOutOfRangeException.
			PaidQuestStage pqs = _paidQuestStages.Find( ( PaidQuestStage s ) => { return s.Count == count; } );
			if ( pqs == null )
			{
				pqs = _paidQuestStages.Find( ( PaidQuestStage s ) => { return s.Count > count; } );
				if ( pqs == null )
				{
					pqs = _paidQuestStages[ _paidQuestStages.Count - 1 ];
				}
			}

			return pqs;
		}
	}

	public class PaidQuestStage
	{
		public PaidQuestStage( int count, int price )
		{
			Count = count;
			Price = price;
		}

		public int Count { get; set; }
		public int Price { get; set; }
	}
}
