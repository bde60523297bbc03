// Stand-in for the Unity engine: input, time, application, settings, system info and the log.
using System;
using System.IO;

namespace UnityEngine {
	public enum KeyCode { Escape = 27 }

	public static class Input {
		internal static bool down, held, up, esc;
		internal static Vector3 mouse;
		public static Vector3 mousePosition { get { return mouse; } }
		public static Vector3 acceleration { get; internal set; } = new Vector3(0, 0, -1);
		public static bool GetMouseButtonDown(int b) { return b == 0 && down; }
		public static bool GetMouseButton(int b) { return b == 0 && held; }
		public static bool GetMouseButtonUp(int b) { return b == 0 && up; }
		public static bool GetKey(KeyCode k) { return k == KeyCode.Escape && esc; }
	}

	public static class Time {
		/// <summary>
		/// Both follow the frame count at a fixed thirty frames a second here; Unity measures the
		/// real time between frames.
		/// </summary>
		public static float deltaTime { get { return 1f / 30; } }
		public static float time { get { return Engine.frame / 30f; } }
	}

	public static class Application {
		static string pdp;
		public static int targetFrameRate = -1;
		public static void LoadLevel(string name) { Engine.next = name; }
		public static void OpenURL(string url) { Engine.Log("OpenURL " + url); }
		public static void Quit() { Engine.Log("quit"); Engine.quit = true; }
		public static string persistentDataPath {
			get {
				if (pdp == null) pdp = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(pdp)) pdp = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Assembly-CSharp");
				Directory.CreateDirectory(pdp);
				return pdp;
			}
			set { pdp = value; }
		}
	}

	public static class QualitySettings {
		public static int vSyncCount;
	}

	public static class SystemInfo {
		public static string deviceUniqueIdentifier {
			get { var s = File.Exists("/etc/machine-id") ? File.ReadAllText("/etc/machine-id").Trim() : ""; return s != "" ? s : Environment.MachineName; }
		}
		public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
		public static int systemMemorySize {
			get {
				try {
					foreach (var l in File.ReadLines("/proc/meminfo"))
						if (l.StartsWith("MemTotal:")) return (int)(long.Parse(l.Split((char[])null, StringSplitOptions.RemoveEmptyEntries)[1]) / 1024);
				} catch (IOException) { }
				return 0;
			}
		}
	}

	public static class Profiler {
		public static uint usedHeapSize { get { return (uint)GC.GetTotalMemory(false); } }
	}

	public static class Debug {
		public static void Log(object message) { Engine.Log(message == null ? "Null" : message.ToString()); }
	}
}
