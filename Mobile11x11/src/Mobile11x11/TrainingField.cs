/*
 * Resource generator placed at one of the configured training-field positions, chosen by index
 * from the global buildings info.
 */
using UnityEngine;
using Mobile11x11;

namespace Mobile11x11
{
	public class TrainingField :ResourceGenerator
	{
		protected int _positionIndex;

		public TrainingField():base()
		{}

		public int PositionIndex
		{
			get { return _positionIndex; } 
			// Setting the index also writes the matching position entry into the shared Parm.
			set 
			{
				_positionIndex = value;
				Parm.PositionParm = Singleton<Globals>.Instance.Parms.BuildingsInfo.TrainingFieldPositions[_positionIndex];
			}
		}

		public override void InitFromBuilding(Building b)
		{
			base.InitFromBuilding(b);
			// Copies the field directly, skipping the setter's position lookup.
			_positionIndex = (b as TrainingField).PositionIndex;
		}
	}//endof cls
}
