/// <summary>
/// Holds one rating row's values: rating, level, team name, position change and rank.
/// </summary>
public class RatingPlayer
{
	public int rating;
	public int lvl;
	public int numberInTop;
	public string teamName;
	public int diff;
	

	public  RatingPlayer (int _rating,int _lvl,string _name,int _diff,int topNumber)
	{
		rating = _rating;
		lvl = _lvl;
		teamName = _name;
		diff = _diff;
		numberInTop = topNumber;
	}


}
