// Stand-in for UnityEngine.Cursor (Unity 5). Unity is a host that is not rebuilt: a plain stand-in. No cursor
// is drawn: the last texture and hot spot set are kept.
namespace UnityEngine
{
	public static class Cursor
	{
		internal static Texture2D texture;
		internal static Vector2 hotspot;

		public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode)
		{
			Cursor.texture = texture;
			Cursor.hotspot = hotspot;
		}
	}
}
