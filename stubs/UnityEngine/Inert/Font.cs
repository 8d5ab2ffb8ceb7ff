// Stand-in for UnityEngine.Font and UnityEngine.Mesh (Unity 5). Unity is a host that is not rebuilt: a plain
// stand-in. Both are blank assets.
namespace UnityEngine
{
	public class Font : Object
	{
		public Font()
		{
		}

		public Font(string name)
		{
			this.name = name;
		}
	}

	public class Mesh : Object
	{
		public Mesh()
		{
		}
	}
}
