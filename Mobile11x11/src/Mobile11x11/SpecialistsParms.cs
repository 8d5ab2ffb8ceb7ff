/*
 * Parses the six specialist parameter blocks from named YAML sub-mappings. It then lets callers
 * fetch the block for a network specialist type through the common base type. Parse must run
 * before GetParams or the properties return anything but null.
 */
namespace Mobile11x11
{
	public class SpecialistsParms
	{
		public CoachParams CoachParams {get; set;}
		public BuilderParams BuilderParams {get; set;}
		public ScoutParams ScoutParams {get; set;}
		public VeteranParams VeteranParams {get; set;}
		public DoctorParams DoctorParams {get; set;}
		public SurgeonParams SurgeonParams { get; set; }

		public void Parse(Selravex.Yaml.Mapping m)
		{
			BuilderParams = new BuilderParams(m.GetMapping("Builder"));
			CoachParams = new CoachParams(m.GetMapping("Coach"));
			ScoutParams = new ScoutParams(m.GetMapping("Scout"));
			VeteranParams = new VeteranParams(m.GetMapping("Veteran"));
			DoctorParams = new DoctorParams(m.GetMapping("Doctor"));
			SurgeonParams = new SurgeonParams(m.GetMapping("Surgeon"));
		}

		/// <summary>
		/// Any type not in the switch returns null, as do all types before Parse has run.
		/// </summary>
		public BaseSpecialistParams GetParams(selrizo.SpecialistType type)
		{
			switch (type)
			{
				case selrizo.SpecialistType.BUILDER:
					return BuilderParams;
				case selrizo.SpecialistType.COACH:
					return CoachParams;
				case selrizo.SpecialistType.SCOUT:
					return ScoutParams;
				case selrizo.SpecialistType.VETERAN:
					return VeteranParams;
				case selrizo.SpecialistType.DOCTOR:
					return DoctorParams;
				case selrizo.SpecialistType.SURGEON:
					return SurgeonParams;
			}
			return null;
		}
	}
}
