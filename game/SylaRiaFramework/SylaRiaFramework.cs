/*
 * The app's settings, the AMS server's addresses and binds, and the user's coins.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

namespace SylaRiaFramework {

	public class App {
		public static string name = "escape";
		public static string confFileName = "conf.txt";
		public static int cntGameOver;
		public static int cntInterstitialInPlaying;
		public static bool isPostBoost;
	}

	public class Server {
		public const string AMS = "http://ams.example/";
		public const string AMS_DOWNLOAD = AMS + "download";
		public const string AMS_TIME = AMS + "time";
		public const string AMS_SERVER_TO_LOCAL = AMS + "server_to_local";
		public const string AMS_LOCAL_TO_SERVER = AMS + "local_to_server";

		private static Dictionary<string, string> binds;

		//保存した設定ファイル (key=value) を読む
		public static void SetBind(){
			// binds is reset first, so with no file every key gives an empty string and GetBind
			// does not look for the file again.
			binds = new Dictionary<string, string>();
			string path = Application.persistentDataPath + "/" + App.confFileName;
			if(!File.Exists(path)) return;
			foreach(string line in File.ReadAllLines(path)){
				int i = line.IndexOf('=');
				// Lines without '=' or starting with it are skipped, the value keeps any later
				// '=', and a repeated key takes its last value.
				if(i > 0) binds[line.Substring(0, i).Trim()] = line.Substring(i + 1).Trim();
			}
		}

		public static string GetBind(string key){
			if(binds == null) SetBind();
			string v;
			return binds.TryGetValue(key, out v) ? v : string.Empty;
		}
	}

	public class User {
		public static int chip;
		/// <summary>
		/// This is read once at class load, and int.Parse throws if the stored text is not a whole
		/// number.
		/// </summary>
		public static int popupReviewCnt = int.Parse(PlayerPrefs.GetString("reviewPopupCnt", "0"));

		public static void SetData(string key, string value){
			PlayerPrefs.SetString(key, value);
			PlayerPrefs.Save();
		}
	}
}
