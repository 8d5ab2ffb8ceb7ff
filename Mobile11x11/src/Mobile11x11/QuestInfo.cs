/*
 * Static description of one quest, stored by QuestsParms and looked up by Id. Quest reads it for
 * id, icon, counter, paid, timer and Google Play flags.
 */
namespace Mobile11x11
{
	public class QuestInfo
	{
		public readonly int Id;
		public readonly string Name;
		public readonly string Target;
		public readonly string Icon;
		public readonly bool HasCounter;
		public readonly bool IsPaid;
		public readonly int Priority;
		public readonly bool HasTimer;
		public readonly string GoogleId;
		public readonly int ProgressToShow;

		public QuestInfo( int id, string name, string target, string icon, bool hasCounter, bool isPaid, int priority, bool hasTimer, string googleId, int progressToShow )
		{
			Id = id;
			Name = name;
			Target = target;
			Icon = icon;
			HasCounter = hasCounter;
			IsPaid = isPaid;
			Priority = priority;
			HasTimer = hasTimer;
			GoogleId = googleId;
			ProgressToShow = progressToShow;
		}
	}
}
