// Stand-in for UnityEngine.Renderer, MeshRenderer and SpriteRenderer (Unity 5). Unity is a host that is not rebuilt:
// a plain stand-in. Renderers hold their material, colour and sprite and draw nothing.
namespace UnityEngine
{
	public class Renderer : Component
	{
		Material _material;

		public bool enabled { get; set; } = true;

		public Material sharedMaterial { get; set; }

		// The renderer's own copy of its shared material, made on first use, as in Unity.
		public Material material
		{
			get
			{
				if (_material == null)
				{
					_material = sharedMaterial != null ? new Material(sharedMaterial) : new Material(Shader.Find("Standard"));
					sharedMaterial = _material;
				}
				return _material;
			}
			set
			{
				_material = value;
				sharedMaterial = value;
			}
		}

		// Nothing is drawn, so no camera sees it.
		public bool isVisible { get { return false; } }

		// World bounds of a unit quad on the object (the stand-in has no mesh or sprite geometry).
		public Bounds bounds
		{
			get
			{
				Bounds b = new Bounds(transform.TransformPoint(new Vector3(-0.5f, -0.5f, 0f)), Vector3.zero);
				b.Encapsulate(transform.TransformPoint(new Vector3(0.5f, -0.5f, 0f)));
				b.Encapsulate(transform.TransformPoint(new Vector3(-0.5f, 0.5f, 0f)));
				b.Encapsulate(transform.TransformPoint(new Vector3(0.5f, 0.5f, 0f)));
				return b;
			}
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }

		public Color color { get; set; } = Color.white;
	}
}
