/// <summary>
/// The VIP shirt types; their numbers start at GlobalVars.FirstVipShirtID (100), as the shirt
/// names in the kit chooser do.
/// </summary>
public enum eKitTypes
{
	SHIRT_1 = 100,
	SHIRT_2,
	SHIRT_3,
	SHIRT_4,
	SHIRT_5,
	SHIRT_6
}
