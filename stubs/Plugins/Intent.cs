// Stand-in for the native share plugin (the phone's share sheet): it logs each post and, as the
// native side does, answers the SNSManager object: "OK" when the image file exists, else "NotFound".
using UnityEngine;
using System.IO;

public class Intent {

	public static void OnPostToFacebook(string message, string url, string image){
		Post("facebook", "OnPostFacebook", message, url, image);
	}

	public static void OnPostToTwitter(string message, string url, string image){
		Post("twitter", "OnPostTwitter", message, url, image);
	}

	public static void Share(string message, string url, string image, string url2, string lineUrl){
		Debug.Log("share: " + message + " " + url + " " + image);
	}

	private static void Post(string to, string answer, string message, string url, string image){
		Debug.Log("post to " + to + ": " + message + " " + url + " " + image);
		GameObject.Find("SNSManager").SendMessage(answer, File.Exists(image) ? "OK" : "NotFound");
	}
}
