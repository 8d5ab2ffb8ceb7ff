/*
 * A list of Building objects, created empty or copied from another list.
 */
using System.Collections.Generic;
namespace Mobile11x11
{
	public class BuildingList : List<Building>
	{
		public BuildingList (List<Building> list) : base (list)
		{

		}

		public BuildingList ()
		{

		}
	}
}
