/*
 * Coach specialist record: Max concurrent trainings comes from the coach table at the current
 * Level, and Available is that minus the Used count StaffInfo keeps.
 */
using selrizo;
using System.Xml;

namespace Mobile11x11
{
	public class CoachRecord : StaffRecord
	{
		public CoachRecord() :base(SpecialistType.COACH)
		{}

        public CoachRecord(XmlNode info) : base(info, SpecialistType.COACH)
        {}

        public int Used { get; set; }

        public int Max
        {
			get
            {
				return ActionValue;
            }
        }
		public int Available
		{
			get
            {
				return Max - Used;
            }
        }

        public override int GetActionValueByLevel(int level)
        {
            return Globals.Instance.Parms.SpecialistParameters.CoachParams.GetTrainingsByLevel(level);
        }
	}
}
