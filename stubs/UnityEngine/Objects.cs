// Stand-in for the Unity engine: objects, game objects, components, behaviours, coroutines, transforms.
using System;
using System.Collections;
using System.Collections.Generic;
#pragma warning disable 660, 661

namespace UnityEngine {
	public class Object {
		string n;
		internal bool dead;
		public virtual string name { get { return n; } set { n = value; } }
		static bool Gone(Object o) { return ReferenceEquals(o, null) || o.dead; }
		public static implicit operator bool(Object o) { return !Gone(o); }
		public static bool operator ==(Object a, Object b) { return Gone(a) || Gone(b) ? Gone(a) && Gone(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		internal Object Dup() { return (Object)MemberwiseClone(); }
		public static Object Instantiate(Object o) { return Engine.Clone(o, null); }
		/// <summary>
		/// The rotation argument is ignored here; Unity gives the clone that rotation.
		/// </summary>
		public static Object Instantiate(Object o, Vector3 pos, Quaternion rot) { return Engine.Clone(o, pos); }
		public static void Destroy(Object o) { Destroy(o, 0); }
		public static void Destroy(Object o, float t) {
			if (!ReferenceEquals(o, null)) Engine.kill.Add(new KeyValuePair<Object, float>(o, Time.time + t));
		}
		public static void DontDestroyOnLoad(Object o) { (o as GameObject ?? ((Component)o).gameObject).keep = true; }
	}

	public sealed class GameObject : Object {
		internal List<Component> comps = new List<Component>();
		internal bool self = true, scene = !Engine.tpl, keep;
		public string tag = "Untagged";
		public Transform transform { get; private set; }
		public GameObject() : this("New Game Object") { }
		public GameObject(string name) {
			this.name = name;
			transform = new Transform { go = this };
			comps.Add(transform);
			if (scene) Engine.objs.Add(this);
		}
		public GameObject gameObject { get { return this; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public bool activeSelf { get { return self; } }
		public bool activeInHierarchy { get { var p = transform.p; return self && ((object)p == null || p.go.activeInHierarchy); } }
		/// <summary>
		/// Only Awake follows activation here; Unity also calls OnEnable on activation and
		/// OnDisable on deactivation, which this stub never does.
		/// </summary>
		public void SetActive(bool v) { self = v; if (v) Engine.Wake(this, true); }
		public T GetComponent<T>() where T : Component {
			foreach (var c in comps) if (c is T) return (T)c;
			return null;
		}
		public Component GetComponent(string t) {
			foreach (var c in comps) if (c.GetType().Name == t) return c;
			return null;
		}
		public T AddComponent<T>() where T : Component { return (T)Add(typeof(T)); }
		public Component AddComponent(string t) { return Add(Engine.FindType(t)); }
		internal Component Add(Type t) {
			var c = (Component)Activator.CreateInstance(t, true);
			c.go = this;
			comps.Add(c);
			c.Init();
			var b = c as MonoBehaviour;
			if ((object)b != null && scene && !Engine.building && activeInHierarchy) Engine.Awake(b);
			return c;
		}
		public void SendMessage(string m) { Send(m, null, false); }
		public void SendMessage(string m, object v) { Send(m, v, true); }
		void Send(string m, object v, bool has) {
			foreach (var c in comps.ToArray()) if (c is MonoBehaviour) Engine.Call(c, m, v, has);
		}
		public static GameObject Find(string n) {
			foreach (var g in Engine.objs) if (!g.dead && g.activeInHierarchy && g.name == n) return g;
			return null;
		}
		public static GameObject[] FindGameObjectsWithTag(string t) {
			return Engine.objs.FindAll(g => !g.dead && g.activeInHierarchy && g.tag == t).ToArray();
		}
	}

	public class Component : Object {
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public Renderer renderer { get { return go.renderer; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public T GetComponent<T>() where T : Component { return go.GetComponent<T>(); }
		public Component GetComponent(string t) { return go.GetComponent(t); }
		public void SendMessage(string m) { go.SendMessage(m); }
		public void SendMessage(string m, object v) { go.SendMessage(m, v); }
		internal virtual void Init() { }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;
		public Coroutine StartCoroutine(IEnumerator e) {
			// There is no activity check here; Unity refuses to start a coroutine on an inactive
			// game object and logs an error instead.
			var c = new Coroutine { e = e, o = this };
			Engine.cos.Add(c);
			c.Step();
			return c;
		}
	}

	public sealed class Coroutine {
		internal IEnumerator e;
		internal MonoBehaviour o;
		internal object w;
		internal int f;
		internal float t;
		internal bool done;
		internal void Step() {
			try { done = !e.MoveNext(); } catch (Exception x) { Engine.Error(x); done = true; }
			if (done) return;
			w = e.Current;
			f = Engine.frame;
			var s = w as WaitForSeconds;
			if (s != null) t = Time.time + s.t;
		}
		internal bool Ready() {
			if (Engine.frame <= f) return false;
			if (w is WaitForSeconds) return Time.time >= t - 1e-4f;
			if (w is Coroutine) return ((Coroutine)w).done;
			var www = w as WWW;
			return www == null || www.isDone;
		}
	}

	public sealed class WaitForSeconds {
		internal float t;
		public WaitForSeconds(float s) { t = s; }
	}

	public sealed class Transform : Component, IEnumerable {
		internal Transform p;
		internal List<Transform> kids = new List<Transform>();
		internal Vector3 local;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Vector3 position {
			// World position is the parent's plus the local offset here, ignoring the parent's
			// scale; Unity applies the parent's scale and rotation too.
			get { return (object)p == null ? local : p.position + local; }
			set { local = (object)p == null ? value : value - p.position; }
		}
		public Transform parent {
			get { return p; }
			set {
				var w = position;
				if ((object)p != null) p.kids.Remove(this);
				p = value;
				if ((object)p != null) p.kids.Add(this);
				position = w;
			}
		}
		public Transform FindChild(string n) {
			foreach (var k in kids) if (k.name == n) return k;
			return null;
		}
		public IEnumerator GetEnumerator() { return kids.ToArray().GetEnumerator(); }
		internal Vector3 lossy {
			get {
				var s = localScale;
				for (var x = p; (object)x != null; x = x.p) s = new Vector3(s.x * x.localScale.x, s.y * x.localScale.y, s.z * x.localScale.z);
				return s;
			}
		}
	}
}
