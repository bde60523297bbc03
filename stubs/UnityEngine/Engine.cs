// Stand-in for the Unity engine: the player loop, scenes, prefab templates, cloning and the console (the device).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public static TextWriter Out = Console.Out;
		internal static List<GameObject> objs = new List<GameObject>();
		internal static List<Coroutine> cos = new List<Coroutine>();
		internal static List<KeyValuePair<Object, float>> kill = new List<KeyValuePair<Object, float>>();
		internal static List<(string k, Rect r, string s)> gui = new List<(string, Rect, string)>();
		internal static Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		internal static int frame;
		internal static bool building, tpl, quit;
		internal static string next;
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		const string Usage = "commands: look | tap NAME | slide NAME DX DY | tilt X Y Z | key escape | wait SECONDS | quit";

		public static void Scene(string name, Action build) { scenes[name] = build; }

		public static GameObject Prefab(string name, Func<GameObject> build) {
			var t = tpl;
			tpl = true;
			var g = build();
			tpl = t;
			return prefabs[name] = g;
		}

		public static void Boot(string scene) { Load(scene); }

		public static void Frame() {
			frame++;
			Pass("Start");
			Pass("Update");
			foreach (var c in cos.ToArray()) {
				if (c.done) continue;
				// A coroutine here ends only when its behaviour is destroyed; Unity also stops a
				// behaviour's coroutines when its game object is deactivated.
				if (!c.o) c.done = true;
				else if (c.Ready()) c.Step();
			}
			cos.RemoveAll(c => c.done);
			gui.Clear();
			// OnGUI runs once per frame here; Unity calls OnGUI several times per frame, once for
			// each GUI event such as layout and repaint.
			Pass("OnGUI");
			Predicate<KeyValuePair<Object, float>> due = k => k.Value <= Time.time + 1e-4f;
			var d = kill.FindAll(due);
			kill.RemoveAll(due);
			foreach (var k in d) Remove(k.Key);
			objs.RemoveAll(g => g.dead);
			if (next != null) { var n = next; next = null; Load(n); }
			Input.down = Input.up = Input.esc = false;
		}

		public static bool Command(string line) {
			var a = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
			try {
				switch (a.Length == 0 ? "" : a[0]) {
				case "": break;
				case "look": Look(); break;
				case "tap": Press(string.Join(" ", a, 1, a.Length - 1), 0, 0, false); break;
				case "slide": Press(string.Join(" ", a, 1, a.Length - 3), F(a[a.Length - 2]), F(a[a.Length - 1]), true); break;
				case "tilt": Input.acceleration = new Vector3(F(a[1]), F(a[2]), F(a[3])); Frame(); break;
				case "key": if (a[1] != "escape") goto default; Input.esc = true; Frames(4); break;
				case "wait": Frames((int)Math.Round(F(a[1]) * 30)); break;
				case "quit": return false;
				default: Log(Usage); break;
				}
			} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException) {
				Log(Usage);
			}
			return !quit;
		}

		public static void Run(TextReader input) {
			Frames(30);
			string l;
			while (!quit && (l = input.ReadLine()) != null) {
				Log("> " + l);
				if (!Command(l)) break;
			}
		}

		public static void Reset() {
			foreach (var g in objs.Concat(prefabs.Values).ToArray()) Kill(g);
			objs.Clear(); cos.Clear(); kill.Clear(); gui.Clear(); prefabs.Clear(); scenes.Clear();
			frame = 0; next = null; building = tpl = quit = false;
			Input.down = Input.held = Input.up = Input.esc = false;
			Input.mouse = Vector3.zero;
			Input.acceleration = new Vector3(0, 0, -1);
			GUI.skin = null; Resources.cache.Clear(); PlayerPrefs.d = null;
			Out = Console.Out;
		}

		internal static void Log(string s) { Out.WriteLine(s); Out.Flush(); }
		internal static void Error(Exception e) { Log(e.ToString()); }
		internal static string N(float v) { return v.ToString("0.##", CultureInfo.InvariantCulture); }
		static float F(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }
		internal static void Gui(string k, Rect r, string s) { gui.Add((k, r, s ?? "")); }
		static void Frames(int n) { for (int i = 0; i < n && !quit; i++) Frame(); }

		static void Load(string name) {
			Action b;
			if (!scenes.TryGetValue(name, out b)) { Log("no scene " + name); return; }
			Log("load " + name);
			foreach (var g in objs.ToArray()) if (!Kept(g)) Kill(g);
			objs.RemoveAll(g => g.dead);
			building = true;
			b();
			building = false;
			foreach (var g in objs.ToArray()) Wake(g, false);
		}

		static bool Kept(GameObject g) { var p = g.transform.p; return g.keep || (object)p != null && Kept(p.go); }

		// Start, Update or OnGUI on the enabled behaviours of active scene objects, in creation order.
		static void Pass(string m) {
			foreach (var g in objs.ToArray())
				foreach (var c in g.comps.ToArray()) {
					var b = c as MonoBehaviour;
					if (b == null || !b.enabled || !g.activeInHierarchy) continue;
					if (m == "Start") {
						if (b.started) continue;
						if (!b.awoken) Awake(b);
						b.started = true;
					} else if (!b.started) continue;
					Call(b, m, null, false);
				}
		}

		internal static void Wake(GameObject g, bool deep) {
			if (building || !g.scene || !g || !g.activeInHierarchy) return;
			foreach (var c in g.comps.ToArray()) {
				var b = c as MonoBehaviour;
				if (b != null && !b.awoken) Awake(b);
			}
			if (deep) foreach (var k in g.transform.kids.ToArray()) Wake(k.go, true);
		}

		internal static void Awake(MonoBehaviour b) { b.awoken = true; Call(b, "Awake", null, false); }

		// Calls a method by name, private ones too; an IEnumerator it returns runs as a coroutine.
		internal static void Call(object o, string n, object v, bool has) {
			var m = Method(o.GetType(), n, has ? 1 : 0) ?? (has ? Method(o.GetType(), n, 0) : null);
			// A method that is not found is skipped silently here, so SendMessage without a
			// receiver does nothing; Unity's SendMessage by default logs an error when nothing
			// receives it.
			if (m == null) return;
			try {
				var r = m.Invoke(o, m.GetParameters().Length == 1 ? new[] { v } : null) as IEnumerator;
				// Any called method that returns an enumerator becomes a coroutine here, Awake and
				// Update included; Unity allows this for Start but reports an error for Awake or
				// Update.
				if (r != null) ((MonoBehaviour)o).StartCoroutine(r);
			} catch (Exception e) {
				Error(e is TargetInvocationException ? e.InnerException : e);
			}
		}

		static MethodInfo Method(Type t, string n, int k) {
			MethodInfo m;
			if (methods.TryGetValue((t, n, k), out m)) return m;
			for (var x = t; x != null && m == null; x = x.BaseType)
				m = x.GetMethods(All).FirstOrDefault(y => y.Name == n && y.GetParameters().Length == k);
			return methods[(t, n, k)] = m;
		}

		internal static Type FindType(string n) {
			var t = typeof(Object).Assembly.GetType("UnityEngine." + n);
			foreach (var a in AppDomain.CurrentDomain.GetAssemblies()) if (t == null) t = a.GetType(n);
			return t;
		}

		static void Remove(Object o) {
			var g = o as GameObject;
			var c = o as Component;
			if (g != null) Kill(g);
			else if (c != null && !(c is Transform)) { c.dead = true; c.go.comps.Remove(c); }
		}

		static void Kill(GameObject g) {
			if (g.dead) return;
			// Destroying here only marks the object, its components and its children dead; Unity
			// also calls OnDestroy on their behaviours, which this stub never does.
			g.dead = true;
			foreach (var c in g.comps) c.dead = true;
			foreach (var k in g.transform.kids.ToArray()) Kill(k.go);
			var p = g.transform.p;
			if ((object)p != null) p.kids.Remove(g.transform);
		}

		internal static Object Clone(Object o, Vector3? pos) {
			if (ReferenceEquals(o, null)) throw new ArgumentException("The Object you want to instantiate is null.");
			var g = o as GameObject ?? ((Component)o).gameObject;
			var map = new Dictionary<object, object>();
			var d = Copy(g, map);
			d.name = g.name + "(Clone)";
			d.transform.position = pos ?? g.transform.position;
			foreach (var c in map.Values.ToArray()) if (c is Component && !(c is Transform)) Fix(c, map);
			Wake(d, true);
			return (Object)map[o];
		}

		static GameObject Copy(GameObject s, Dictionary<object, object> map) {
			var d = new GameObject(s.name) { tag = s.tag, self = s.self };
			map[s] = d;
			map[s.transform] = d.transform;
			d.transform.local = s.transform.local;
			d.transform.localScale = s.transform.localScale;
			foreach (var c in s.comps) {
				if (c is Transform) continue;
				var n = (Component)c.Dup();
				n.go = d;
				var b = n as MonoBehaviour;
				if ((object)b != null) b.awoken = b.started = false;
				d.comps.Add(n);
				map[c] = n;
			}
			foreach (var k in s.transform.kids) {
				var e = Copy(k.go, map).transform;
				e.p = d.transform;
				d.transform.kids.Add(e);
			}
			return d;
		}

		// Points fields (and arrays) that refer into the original tree at the copy's counterparts.
		// Each copy owns its arrays, as each Unity copy does.
		static void Fix(object c, Dictionary<object, object> map) {
			object n;
			for (var t = c.GetType(); t != typeof(Object); t = t.BaseType)
				foreach (var f in t.GetFields(All)) {
					var v = f.GetValue(c);
					var a = v as Array;
					if (v != null && map.TryGetValue(v, out n)) f.SetValue(c, n);
					else if (a != null) {
						a = (Array)a.Clone();
						var o = a as Object[];
						for (int i = 0; o != null && i < o.Length; i++) if ((object)o[i] != null && map.TryGetValue(o[i], out n)) o[i] = (Object)n;
						f.SetValue(c, a);
					}
				}
		}

		static Vector3 ToScreen(Vector3 w) { var c = Camera.main; return c ? c.WorldToScreenPoint(w) : w; }

		// An active object by name (front-most), else a GUI button of the last frame by label.
		static bool Point(string n, out Vector3 p) {
			GameObject g = null;
			foreach (var o in objs)
				if (!o.dead && o.name == n && o.activeInHierarchy && (g == null || o.transform.position.z < g.transform.position.z)) g = o;
			if (g != null) {
				var c = g.GetComponent<BoxCollider2D>();
				p = ToScreen(c ? c.centre : g.transform.position);
				return true;
			}
			foreach (var x in gui)
				if (x.k == "button" && x.s == n) {
					p = new Vector3(x.r.x + x.r.width / 2, Screen.height - x.r.y - x.r.height / 2, 0);
					return true;
				}
			Log("no " + n);
			p = Vector3.zero;
			return false;
		}

		static void Press(string n, float dx, float dy, bool slide) {
			Vector3 p;
			if (!Point(n, out p)) return;
			Input.mouse = p;
			Input.down = Input.held = true;
			Frame();
			if (slide) { Input.mouse = new Vector3(p.x + dx, p.y + dy, 0); Frame(); }
			Input.held = false;
			Input.up = true;
			Frame();
			Frames(3);
		}

		static void Look() {
			var l = objs.Where(g => !g.dead && g.activeInHierarchy && (g.GetComponent<SpriteRenderer>() || g.GetComponent<TextMesh>() || g.GetComponent<UI.Text>() || g.GetComponent<Collider2D>()));
			foreach (var g in l.OrderBy(g => g.transform.position.z).ToArray()) {
				var r = g.GetComponent<SpriteRenderer>();
				var p = g.transform.position;
				var s = g.name + " " + (r && r.sprite && !string.IsNullOrEmpty(r.sprite.name) ? r.sprite.name : "-") + " (" + N(p.x) + "," + N(p.y) + "," + N(p.z) + ")";
				if (r && !r.enabled) s += " hidden";
				var k = r ? r.color : new Color(1, 1, 1);
				if (k.r != 1 || k.g != 1 || k.b != 1 || k.a != 1) s += " dim " + N(k.r) + "," + N(k.g) + "," + N(k.b) + "," + N(k.a);
				var tm = g.GetComponent<TextMesh>();
				var tx = g.GetComponent<UI.Text>();
				var t = tm ? tm.text : tx ? tx.text : null;
				if (!string.IsNullOrEmpty(t)) s += " \"" + t.Replace("\n", "\\n") + "\"";
				Log(s);
			}
			foreach (var x in gui) Log("[" + x.k + "] " + x.s.Replace("\n", "\\n"));
		}
	}
}
