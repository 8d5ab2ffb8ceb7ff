/*
 * Builder specialist record: Max concurrent buildings comes from the builder table at the current
 * Level, and Available subtracts the Used count that StaffInfo raises and lowers.
 */
using selrizo;
using System.Xml;

namespace Mobile11x11
{
	public class BuilderRecord : StaffRecord
	{
		public BuilderRecord() : base(SpecialistType.BUILDER)
		{}

        public BuilderRecord(XmlNode info) : base(info, SpecialistType.BUILDER)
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
				// Goes negative when Used exceeds Max, because StaffInfo only logs a warning in
				// that case.
				return Max - Used;
			}
		}

        public override int GetActionValueByLevel(int level)
        {
            return Globals.Instance.Parms.SpecialistParameters.BuilderParams.GetBuildingsByLevel(level);
        }
	}
}
