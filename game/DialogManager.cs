/*
 * The one dialog of the game, drawn with GUI: a message with one button (submit) or two
 * (select), and the coin reward message.
 */
using UnityEngine;
using System;

public class DialogManager : MonoBehaviour {

	public static DialogManager Instance;

	public GUISkin skin;

	private bool isShow;
	private bool isSelect;
	private string title = string.Empty;
	private string message = string.Empty;
	private Action<bool> callback;
	/// <summary>
	/// Indexes 0 and 1 are the two select buttons (true, false), and index 2 is the single submit
	/// button.
	/// </summary>
	private string[] label = {"Yes", "No", "OK"};

	void Awake(){
		// Only the first instance survives: a later one destroys its own object, and the first is
		// kept across scene loads, so every script reaches the same dialog through Instance.
		if(Instance != null && Instance != this){
			Destroy(gameObject);
			return;
		}
		Instance = this;
		DontDestroyOnLoad(gameObject);
	}

	//選択ダイアログのボタン (true, false) と閉じるボタンの表示名
	public void SetLabel(string yes, string no, string close){
		label = new string[]{yes, no, close};
	}

	public void ShowSubmitDialog(string title, string message, Action<bool> callback){
		Show(false, title, message, callback);
	}

	public void ShowSelectDialog(string message, Action<bool> callback){
		Show(true, string.Empty, message, callback);
	}

	//チップ付与 (0より多ければサーバーへ反映)
	public void AddChip(int chip, string message){
		SylaRiaFramework.User.chip += chip;
		// Only a gain is pushed to the server. A negative chip changes the local count alone.
		if(chip > 0) StartCoroutine(ServerManager.ins.LocalToServer());
		ShowSubmitDialog(string.Empty, message, null);
	}

	/// <summary>
	/// A call made while a dialog is open replaces that dialog, and the earlier callback is then
	/// never called.
	/// </summary>
	private void Show(bool select, string t, string m, Action<bool> cb){
		isShow = true;
		isSelect = select;
		title = t;
		message = m;
		callback = cb;
	}

	void OnGUI(){
		if(!isShow) return;
		GUI.skin = skin;
		int w = Screen.width;
		int h = Screen.height;
		// The rects scale with the screen, so at 480 x 800 the box is 432 x 320 at (24, 240).
		GUI.Box(new Rect(w * 0.05f, h * 0.3f, w * 0.9f, h * 0.4f), title);
		GUI.Label(new Rect(w * 0.1f, h * 0.35f, w * 0.8f, h * 0.2f), message);
		if(isSelect){
			if(GUI.Button(new Rect(w * 0.1f, h * 0.58f, w * 0.35f, h * 0.08f), label[0])) Close(true);
			if(GUI.Button(new Rect(w * 0.55f, h * 0.58f, w * 0.35f, h * 0.08f), label[1])) Close(false);
		}else{
			if(GUI.Button(new Rect(w * 0.3f, h * 0.58f, w * 0.4f, h * 0.08f), label[2])) Close(true);
		}
	}

	private void Close(bool res){
		isShow = false;
		// The callback is cleared before it runs, so a callback that opens a new dialog keeps the
		// new one's callback.
		Action<bool> cb = callback;
		callback = null;
		if(cb != null) cb(res);
	}
}
