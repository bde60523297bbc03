// Stand-in for the Unity engine: renderers, texts, 2D colliders and raycast, camera, audio.
using System;

namespace UnityEngine {
	public class Renderer : Behaviour { }

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Color color = new Color(1, 1, 1);
	}

	public class TextMesh : Component {
		public string text;
	}

	public class Collider2D : Behaviour { }

	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2(1, 1), offset;
		internal override void Init() {
			var r = GetComponent<SpriteRenderer>();
			if (r == null || r.sprite == null) return;
			var s = r.sprite;
			size = s.size;
			offset = new Vector2((.5f - s.pivot.x) * size.x, (.5f - s.pivot.y) * size.y);
		}
		internal Vector3 centre {
			get { var s = transform.lossy; var p = transform.position; return new Vector3(p.x + offset.x * s.x, p.y + offset.y * s.y, p.z); }
		}
		internal bool Holds(Vector2 q) {
			var s = transform.lossy;
			var c = centre;
			return Math.Abs(q.x - c.x) * 2 <= Math.Abs(size.x * s.x) && Math.Abs(q.y - c.y) * 2 <= Math.Abs(size.y * s.y);
		}
	}

	public struct RaycastHit2D {
		public Collider2D collider { get; internal set; }
		public static implicit operator bool(RaycastHit2D h) { return h.collider != null; }
	}

	public static class Physics2D {
		// A point query: the direction is not used (the game passes Vector2.zero).
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) {
			BoxCollider2D best = null;
			foreach (var g in Engine.objs) {
				if (g.dead || !g.activeInHierarchy) continue;
				foreach (var c in g.comps) {
					var b = c as BoxCollider2D;
					if ((object)b != null && b.enabled && b.Holds(origin) && (best == null || g.transform.position.z < best.transform.position.z)) best = b;
				}
			}
			return new RaycastHit2D { collider = best };
		}
	}

	public class Camera : Behaviour {
		/// <summary>
		/// It defaults to 400 here, where Unity's default is 5. With it, a camera left unchanged
		/// shows 800 world units of height.
		/// </summary>
		public float orthographicSize = 400;
		public static Camera main {
			// This stub finds the object named Main Camera, where Unity returns the first enabled
			// camera tagged MainCamera.
			get { var g = GameObject.Find("Main Camera"); return g ? g.GetComponent<Camera>() : null; }
		}
		float k { get { return 2 * orthographicSize / Screen.height; } }
		public Vector3 ScreenToWorldPoint(Vector3 v) {
			var p = transform.position;
			return new Vector3(p.x + (v.x - Screen.width / 2f) * k, p.y + (v.y - Screen.height / 2f) * k, p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 v) {
			var p = transform.position;
			return new Vector3((v.x - p.x) / k + Screen.width / 2f, (v.y - p.y) / k + Screen.height / 2f, v.z - p.z);
		}
	}

	public class AudioClip : Object {
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		string clipName { get { return clip ? clip.name : "-"; } }
		public void Play() { Engine.Log("play " + clipName + (loop ? " loop" : "") + " vol " + Engine.N(volume)); }
		public void Stop() { Engine.Log("stop " + clipName); }
	}
}

namespace UnityEngine.UI {
	public class Text : Component {
		public string text;
	}
}
