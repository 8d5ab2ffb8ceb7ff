/*
 * Scout record whose PlayersCount is the transfer list length for its current Level, the last
 * entry repeating past the end of the table.
 */
using selrizo;
using System.Xml;


namespace Mobile11x11
{
	public class ScoutRecord : StaffRecord
	{
		public ScoutRecord() : base(SpecialistType.SCOUT)
		{}

        public ScoutRecord(XmlNode info) : base(info, SpecialistType.SCOUT)
        {}

        public int PlayersCount
		{
			get
            {
				return ActionValue;
            }
        }

        public override int GetActionValueByLevel(int level)
        {
            return Globals.Instance.Parms.SpecialistParameters.ScoutParams.GetPlayersNumberByLevel(level);
        }
	}
}
