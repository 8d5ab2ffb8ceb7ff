/*
 * Veteran specialist record: Max concurrent master classes comes from the veteran table at the
 * current Level, and Available subtracts the Used count that StaffInfo raises and lowers.
 */
using selrizo;
using System.Xml;

namespace Mobile11x11
{
	public class VeteranRecord : StaffRecord
	{
		public VeteranRecord() : base(SpecialistType.VETERAN)
		{}

        public VeteranRecord(XmlNode info) : base(info, SpecialistType.VETERAN)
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
            return Globals.Instance.Parms.SpecialistParameters.VeteranParams.GetMasterClassesByLevel(level);
        }
	}
}
