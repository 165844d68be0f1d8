// Stands in for UnityEngine.LayerMask; the layer and tag names are the project settings in
// ProjectSettings/Layers.txt ("index<TAB>name" lines) and ProjectSettings/Tags.txt (one tag a line).
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public struct LayerMask
	{
		public int value;

		public static implicit operator int(LayerMask mask) => mask.value;
		public static implicit operator LayerMask(int bits) => new LayerMask { value = bits };

		static string[] names;
		static string[] Names
		{
			get
			{
				if (names != null) return names;
				var n = new string[32];
				foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "Layers.txt")))
				{
					string[] f = line.Split('\t');
					if (f.Length >= 2 && int.TryParse(f[0], out int i)) n[i] = f[1].Trim();
				}
				return names = n;
			}
		}

		public static int NameToLayer(string layerName) => Array.IndexOf(Names, layerName);
	}

	internal static class Tags
	{
		static HashSet<string> defined;
		public static bool IsDefined(string tag)
		{
			if (defined == null)
			{
				defined = new HashSet<string>();
				foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "ProjectSettings", "Tags.txt")))
					if (line.Trim().Length > 0) defined.Add(line.Trim());
			}
			// Unity always knows its built-in tags, such as Untagged and Player, but here a tag
			// counts as defined only when Tags.txt lists it, so setting a tag to Untagged throws
			// unless the file has that line.
			return defined.Contains(tag);
		}
	}
}
