/*
 * Holds a building parameter object and a level for a shop entry.
 */
namespace Mobile11x11
{
	public class ShopUnit 
	{
		protected BuildingParm _bldParm;
		public ShopUnit()
		{
		}
		public BuildingParm BuildingParam
		{
			get { return _bldParm; }
			set { _bldParm = value; }
		}
		public int Level{ get; set; }
	}
}
