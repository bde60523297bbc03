// Stand-in for the Unity engine: sprites, textures, text assets, Resources and PlayerPrefs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine {
	public enum TextureFormat { ATC_RGBA8 }

	public class Texture2D : Object {
		public int width { get; private set; }
		public int height { get; private set; }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }
		// Size from the PNG IHDR header; anything else gives Unity's 8x8 "?" texture.
		internal void Png(byte[] b) {
			bool ok = b != null && b.Length >= 24 && b[1] == 'P' && b[2] == 'N' && b[3] == 'G';
			width = ok ? BE(b, 16) : 8;
			height = ok ? BE(b, 20) : 8;
		}
		static int BE(byte[] b, int i) { return b[i] << 24 | b[i + 1] << 16 | b[i + 2] << 8 | b[i + 3]; }
	}

	public class Sprite : Object {
		internal Rect rect;
		internal Vector2 pivot;
		internal Sprite() { }
		public Vector2 size { get { return new Vector2(rect.width, rect.height); } }
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) {
			return new Sprite { name = texture.name, rect = rect, pivot = pivot };
		}
	}

	public class TextAsset : Object {
		public string text { get; internal set; }
	}

	public static class Resources {
		static string r;
		internal static Dictionary<string, Sprite> cache = new Dictionary<string, Sprite>();
		// The Resources folder itself; by default the first one found walking up from the program's folder.
		public static string root {
			get {
				for (var d = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory); r == null && d != null; d = d.Parent)
					if (Directory.Exists(Path.Combine(d.FullName, "Resources"))) r = Path.Combine(d.FullName, "Resources");
				return r;
			}
			set { r = value; }
		}
		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		static Object Load(string path, Type t) {
			GameObject g;
			if (t.IsAssignableFrom(typeof(GameObject)) && Engine.prefabs.TryGetValue(path, out g)) return g;
			if (root == null) return null;
			var f = Path.Combine(root, path);
			if (t.IsAssignableFrom(typeof(TextAsset)))
				foreach (var e in new[] { ".txt", ".csv" })
					if (File.Exists(f + e)) return new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(f + e, Encoding.UTF8) };
			Sprite s;
			if (!t.IsAssignableFrom(typeof(Sprite)) || !File.Exists(f + ".png")) return null;
			if (cache.TryGetValue(f, out s)) return s;
			var b = new byte[24];
			using (var i = File.OpenRead(f + ".png")) i.Read(b, 0, 24);
			var x = new Texture2D(0, 0) { name = Path.GetFileName(path) };
			x.Png(b);
			return cache[f] = Sprite.Create(x, new Rect(0, 0, x.width, x.height), Vector2.up);	// pivot top-left, as the stage rows place them
		}
		public static T[] LoadAll<T>(string folder) where T : Object {
			var d = root == null ? null : Path.Combine(root, folder);
			if (d == null || !Directory.Exists(d)) return new T[0];
			return Directory.GetFiles(d).Select(Path.GetFileNameWithoutExtension).Distinct().OrderBy(n => n, StringComparer.Ordinal)
				.Select(n => Load<T>(folder + "/" + n)).Where(a => a != null).ToArray();
		}
	}

	public static class PlayerPrefs {
		internal static Dictionary<string, string> d;
		static string at;
		static string file { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }
		static Dictionary<string, string> D {
			get {
				var f = file;
				if (d != null && at == f) return d;
				at = f;
				d = new Dictionary<string, string>();
				if (File.Exists(f))
					foreach (var l in File.ReadAllLines(f)) {
						var i = l.IndexOf('=');
						if (i > 0) d[Uri.UnescapeDataString(l.Substring(0, i))] = Uri.UnescapeDataString(l.Substring(i + 1));
					}
				return d;
			}
		}
		public static int GetInt(string key) { return GetInt(key, 0); }
		/// <summary>
		/// Ints and strings share one store here, so GetInt reads a value set with SetString. Unity
		/// keeps each key's type and gives the default for a mismatched one.
		/// </summary>
		public static int GetInt(string key, int v) { string s; int r; return D.TryGetValue(key, out s) && int.TryParse(s, out r) ? r : v; }
		public static void SetInt(string key, int v) { SetString(key, v.ToString()); }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string v) { string s; return D.TryGetValue(key, out s) ? s : v; }
		/// <summary>
		/// This writes the file on every set, where Unity keeps changes in memory until Save or
		/// until the application quits.
		/// </summary>
		public static void SetString(string key, string v) { D[key] = v; Save(); }
		public static bool HasKey(string key) { return D.ContainsKey(key); }
		public static void DeleteKey(string key) { D.Remove(key); Save(); }
		public static void Save() {
			File.WriteAllLines(file, D.Select(p => Uri.EscapeDataString(p.Key) + "=" + Uri.EscapeDataString(p.Value ?? "")));
		}
	}
}
