// Stand-in for the Unity engine: immediate-mode GUI, recorded each frame for the console.
namespace UnityEngine {
	public static class GUI {
		public static GUISkin skin;
		public static void Label(Rect r, string text) { Engine.Gui("label", r, text); }
		public static void Box(Rect r, string text) { Engine.Gui("box", r, text); }
		// True in the frame the mouse goes down inside r (GUI y goes down from the top).
		public static bool Button(Rect r, string text) {
			Engine.Gui("button", r, text);
			return Input.down && r.Contains(new Vector2(Input.mouse.x, Screen.height - Input.mouse.y));
		}
	}

	public class GUISkin : Object { }

	public class GUIStyle {
		public int fontSize;
		public bool wordWrap;
		public GUIStyleState normal = new GUIStyleState();
	}

	public class GUIStyleState { }
}
