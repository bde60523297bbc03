// Stand-in for the Unity engine: WWW and WWWForm over the .NET WebClient (done at construction).
using System;
using System.Collections.Specialized;
using System.IO;
using System.Net;
using System.Text;

namespace UnityEngine {
	public class WWW : IDisposable {
		string url;
		public byte[] bytes { get; private set; }
		public string error { get; private set; }
		public bool isDone { get; private set; }
		public WWW(string url) : this(url, null) { }
		public WWW(string url, WWWForm form) {
			this.url = url;
			// The request finishes inside the constructor here, so isDone starts true; Unity's WWW
			// downloads in the background.
			try {
				using (var c = new WebClient()) bytes = form == null ? c.DownloadData(url) : c.UploadValues(url, form.f);
			} catch (Exception e) {
				error = e.Message;
				bytes = new byte[0];
			}
			isDone = true;
		}
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		public Texture2D texture {
			get { var t = new Texture2D(0, 0) { name = Path.GetFileNameWithoutExtension(url) }; t.Png(bytes); return t; }
		}
		public void LoadImageIntoTexture(Texture2D t) { t.Png(bytes); }
		public void Dispose() { }
	}

	public class WWWForm {
		internal NameValueCollection f = new NameValueCollection();
		public void AddField(string name, string v) { f.Add(name, v); }
		public void AddField(string name, int v) { f.Add(name, v.ToString()); }
	}
}
