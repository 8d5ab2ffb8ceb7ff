// Stand-in for UnityEngine.Resolution (Unity 5): a screen mode. Unity is a host that is not rebuilt: a plain stand-in.
namespace UnityEngine
{
	public struct Resolution
	{
		public int width { get; set; }
		public int height { get; set; }
		public int refreshRate { get; set; }

		public override string ToString() { return string.Format("{0} x {1} @ {2}Hz", width, height, refreshRate); }
	}
}
