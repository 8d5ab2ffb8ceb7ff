/*
 * Doctor record for light injuries: HealingsMax comes from the doctor parameters at the current
 * Level, and StaffInfo sets HealingsUsed from the profile and server responses.
 */
using selrizo;
namespace Mobile11x11
{
    public class DoctorRecord : StaffRecord
    {
        public DoctorRecord() : base(SpecialistType.DOCTOR) { }
        public int HealingsUsed { get; set; }
        public int HealingsMax { get { return ActionValue; } }
        public int HealingsAvailable { get { return HealingsMax - HealingsUsed; } }
        public override int GetActionValueByLevel(int level)
        {
            return Globals.Instance.Parms.SpecialistParameters.DoctorParams.GetInjuriesByLevel(level);
        }
    }
}
