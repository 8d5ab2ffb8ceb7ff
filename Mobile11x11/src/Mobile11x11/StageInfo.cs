/*
 * Holds one match's stage, the two team names, their scores and their penalty scores.
 */
namespace Mobile11x11
{
	public class StageInfo
	{	
		public eTourStage stage{get; set;}
		public string team0{get; set;}
		public string team1{get; set;}
		public int score0{get; set;}
		public int score1{get; set;}
		public int penalty0{get; set;}
		public int penalty1{get; set;}
	}
}
