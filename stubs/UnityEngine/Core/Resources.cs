// Stands in for UnityEngine.Resources and the assets it loads: TextAsset (Resources/<path>.txt),
// Texture2D and Sprite (Resources/<path>.png); a missing file gives null.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	/// <summary>
	/// Reads files from a Resources folder beside the running program: a .txt file becomes a
	/// TextAsset, and a .png file becomes a Texture2D or a Sprite. A texture carries only the width
	/// and height from the PNG header and no pixel data. A sprite always covers the whole image.
	/// </summary>
	public class TextAsset : Object
	{
		readonly byte[] data;
		public TextAsset(string text) { data = Encoding.UTF8.GetBytes(text); }
		internal TextAsset(byte[] bytes) { data = bytes; }
		public string text => new StreamReader(new MemoryStream(data), Encoding.UTF8, true).ReadToEnd();
		public override string ToString() => text;
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Sprite : Object
	{
		public Texture2D texture;
		public Rect rect;
		public Sprite() { }
	}

	public static class Resources
	{
		static readonly Dictionary<(string, Type), Object> loaded = new Dictionary<(string, Type), Object>();

		public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
		public static Object Load(string path) => Load(path, typeof(Object));
		public static Object Load(string path, Type systemTypeInstance)
		{
			lock (loaded)
			{
				if (loaded.TryGetValue((path, systemTypeInstance), out Object done) && done) return done;
				Object o = Read(path, systemTypeInstance);
				if (o != null) loaded[(path, systemTypeInstance)] = o;
				return o;
			}
		}

		static Object Read(string path, Type type)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			string name = Path.GetFileName(path);
			if (type.IsAssignableFrom(typeof(TextAsset)) && File.Exists(file + ".txt"))
				return new TextAsset(File.ReadAllBytes(file + ".txt")) { name = name };
			if (!File.Exists(file + ".png")) return null;
			if (type.IsAssignableFrom(typeof(Texture2D)) || type == typeof(Sprite))
			{
				// PNG: width and height are the big-endian words at bytes 16 and 20.
				byte[] b = File.ReadAllBytes(file + ".png");
				int w = b.Length >= 24 ? (b[16] << 24) | (b[17] << 16) | (b[18] << 8) | b[19] : 0;
				int h = b.Length >= 24 ? (b[20] << 24) | (b[21] << 16) | (b[22] << 8) | b[23] : 0;
				var tex = new Texture2D(w, h) { name = name };
				if (type != typeof(Sprite)) return tex;
				return new Sprite { name = name, texture = tex, rect = new Rect(0f, 0f, w, h) };
			}
			return null;
		}
	}
}
