// Stand-in for the Unity engine (not rebuilt): what the scripts set on renderers, meshes, sprites
// and text. Nothing is drawn; the host's `show` prints it.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
	}

	public class MeshRenderer : Renderer
	{
		public Material sharedMaterial;
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;

		public Mesh mesh
		{
			get { return sharedMesh; }
			set { sharedMesh = value; }
		}
	}

	public class Mesh : Object
	{
		public Bounds bounds;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public int sortingOrder;
	}

	public class Sprite : Object
	{
		public Bounds bounds;
	}

	public class Material : Object
	{
	}

	public class TextMesh : Component
	{
		public string text;
	}

	public class RenderTexture : Object
	{
		public int width, height, depth;

		public RenderTexture(int width, int height, int depth)
		{
			this.width = width;
			this.height = height;
			this.depth = depth;
		}
	}

	public static class GL
	{
		/// <summary>The state that the last SetRevertBackfacing left.</summary>
		public static bool revertBackfacing { get; private set; }

		public static void SetRevertBackfacing(bool revertBackFaces) { revertBackfacing = revertBackFaces; }
	}
}
