// Stand-in for the Unity engine's rendering types (UnityEngine): Renderer, SpriteRenderer, Material, TextMesh, GUIText and assets. They hold values; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Texture : Object { }

	public class Texture2D : Texture { }

	public class Sprite : Object { }

	public class Material : Object
	{
		readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
		public Color color { get; set; } = Color.white;
		public Texture mainTexture { get; set; }
		public Vector2 mainTextureOffset
		{
			get { return offsets.TryGetValue("_MainTex", out Vector2 v) ? v : Vector2.zero; }
			set { offsets["_MainTex"] = value; }
		}
		public void SetTextureOffset(string propertyName, Vector2 offset) { offsets[propertyName] = offset; }

		internal Material Copy()
		{
			var m = new Material { name = name, color = color, mainTexture = mainTexture };
			foreach (var p in offsets) m.offsets[p.Key] = p.Value;
			return m;
		}
	}

	public class Renderer : Component
	{
		Material[] m_materials = { new Material() };
		public bool enabled { get; set; } = true;
		public int sortingOrder { get; set; }
		/// <summary>
		/// Returns the renderer's own Material without copying anything, while in Unity the first
		/// read of material makes a per-renderer instance of the shared material.
		/// </summary>
		public Material material { get { return m_materials[0]; } }
		public Material[] materials { get { return m_materials; } }

		internal override void ResetForClone(GameObject go)
		{
			base.ResetForClone(go);
			m_materials = System.Array.ConvertAll(m_materials, m => m == null ? null : m.Copy());
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
	}

	public enum TextAnchor { UpperLeft, MiddleCenter }

	public class TextMesh : Component
	{
		public string text { get; set; } = "";
		public TextAnchor anchor { get; set; }
	}

	public class GUIText : Behaviour
	{
		public string text { get; set; } = "";
	}

	public class GUITexture : Behaviour { }
}
