/// <summary>
/// Index of each head part in a Kicker's head_parts list, in the order Player.UpdateFromKicker
/// reads them back (0 face ... 9 beard colour).
/// </summary>
public enum ServerPlayerHeadParts
{
	FACE,
	SKIN_COLOR,
	NOSE,
	EYES,
	EYEBROWS,
	MOUTH,
	HAIR,
	HAIR_COLOR,
	BEARD,
	BEARD_COLOR
}
