// Stand-in for the game engine's rendering and UI objects (the engine can't be had here): they hold
// what the scripts set on them and draw nothing.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// A blank placeholder for an image asset.
	/// </summary>
	public class Sprite : Object
	{
	}

	public class Material : Object
	{
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public Material()
		{
		}

		public Material(Material source)
		{
			name = source.name;
			colors = new Dictionary<string, Color>(source.colors);
		}

		public void SetColor(string propertyName, Color color) => colors[propertyName] = color;

		public Color GetColor(string propertyName) => colors.TryGetValue(propertyName, out Color color) ? color : default;
	}

	public class Renderer : Component
	{
		bool ownMaterials;

		public Material[] sharedMaterials = new Material[0];

		/// <summary>
		/// The first read gives this renderer its own copies of its materials, as the engine does.
		/// </summary>
		public Material[] materials
		{
			get
			{
				if (!ownMaterials)
				{
					sharedMaterials = sharedMaterials.Select(m => new Material(m)).ToArray();
					ownMaterials = true;
				}
				return sharedMaterials;
			}
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Color color = Color.white;
	}
}

namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
		public Material material;
		public Color color = Color.white;
	}

	public class Text : Behaviour
	{
		public string text = "";
	}
}
