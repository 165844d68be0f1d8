// Stands in for UnityEngine.Material and Shader: property values kept by id (colour, textures, texture offset/scale, floats).
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Shader : Object
	{
		static readonly Dictionary<string, int> ids = new Dictionary<string, int>();

		public static int PropertyToID(string name)
		{
			lock (ids)
			{
				if (!ids.TryGetValue(name, out int id)) ids[name] = id = ids.Count + 1;
				return id;
			}
		}

		/// <summary>
		/// Always makes a new Shader with the given name, even for a name no shader has, unlike
		/// Unity, whose Shader.Find gives null when it finds no such shader.
		/// </summary>
		public static Shader Find(string name) => new Shader { name = name };
	}

	public class Material : Object
	{
		static readonly int MainTex = Shader.PropertyToID("_MainTex"), ColorId = Shader.PropertyToID("_Color");

		public Shader shader;
		readonly Dictionary<int, Color> colors = new Dictionary<int, Color>();
		readonly Dictionary<int, float> floats = new Dictionary<int, float>();
		readonly Dictionary<int, Texture> textures = new Dictionary<int, Texture>();
		readonly Dictionary<int, Vector2> offsets = new Dictionary<int, Vector2>();
		readonly Dictionary<int, Vector2> scales = new Dictionary<int, Vector2>();

		public Material(Shader shader)
		{
			this.shader = shader;
			name = shader != null ? shader.name : "";
		}

		public Material(Material source)
		{
			shader = source.shader;
			name = source.name;
			colors = new Dictionary<int, Color>(source.colors);
			floats = new Dictionary<int, float>(source.floats);
			textures = new Dictionary<int, Texture>(source.textures);
			offsets = new Dictionary<int, Vector2>(source.offsets);
			scales = new Dictionary<int, Vector2>(source.scales);
		}

		public Color color
		{
			get { return colors.TryGetValue(ColorId, out Color c) ? c : Color.white; }
			set { colors[ColorId] = value; }
		}

		public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
		public Vector2 mainTextureOffset { get { return GetTextureOffset("_MainTex"); } set { SetTextureOffset("_MainTex", value); } }
		public Vector2 mainTextureScale { get { return GetTextureScale("_MainTex"); } set { SetTextureScale("_MainTex", value); } }

		public void SetTexture(string name, Texture value) { textures[Shader.PropertyToID(name)] = value; }
		public Texture GetTexture(string name) => textures.TryGetValue(Shader.PropertyToID(name), out Texture t) ? t : null;
		public void SetTextureOffset(string name, Vector2 value) { offsets[Shader.PropertyToID(name)] = value; }
		public Vector2 GetTextureOffset(string name) => offsets.TryGetValue(Shader.PropertyToID(name), out Vector2 v) ? v : Vector2.zero;
		public void SetTextureScale(string name, Vector2 value) { scales[Shader.PropertyToID(name)] = value; }
		public Vector2 GetTextureScale(string name) => scales.TryGetValue(Shader.PropertyToID(name), out Vector2 v) ? v : Vector2.one;
		public void SetFloat(int nameID, float value) { floats[nameID] = value; }
		public float GetFloat(int nameID) => floats.TryGetValue(nameID, out float v) ? v : 0f;
	}
}
