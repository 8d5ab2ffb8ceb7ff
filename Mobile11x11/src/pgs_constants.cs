#if UNITY_ANDROID && !UNITY_EDITOR && !NO_AUTHENTICATION
public static class pgs_constants
{
	public const string achievement_1 = "ACHIEVEMENT_ID_PLACEHOLDER";
}
#endif
