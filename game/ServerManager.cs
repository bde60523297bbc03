/*
 * Acts as a singleton that starts the ad plugin, derives a per-device identity and handles all
 * server syncs. On start, Init pulls the chip count, downloads a config file, saves and binds it,
 * loads hints, activates the first callProcess child and loads the Title scene. ServerToLocal and
 * LocalToServer share the time field set by GetNowTime and the static isLock flag. Each request
 * carries uid, pass, time and a key built by EncryptRJ256. limitCallShare caps share rewards per
 * period using PlayerPrefs.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using IgaworksUnityAOS;

public class ServerManager : MonoBehaviour {

	public static ServerManager ins;
	
	/// <summary>
	/// Holds child GameObjects keyed by name, filled in Awake; every callProcess entry must match a
	/// child name or Next throws KeyNotFoundException.
	/// </summary>
	private Dictionary< string , GameObject > obj;
	private string[] callProcess = new string[]{"TestServer","Admob","CAReward", "IGAWorks"};
	private int callcnt;
	
	//IGAWorks管理変数はここに配置
	public GameObject AD_IGAWorks;

	//クライアント識別用
	private string uid = string.Empty;
	/// <summary>
	/// pass is the base64 encryption of uid under sKy and sIV; because the encryption is
	/// deterministic, it is the same on every launch on one device.
	/// </summary>
	private string pass = string.Empty;
	private string device = string.Empty;
	/// <summary>
	/// GetNowTime empties this before fetching, so an empty value means the last fetch failed;
	/// every caller checks for that first.
	/// </summary>
	private string time = string.Empty;
	
	/// <summary>
	/// Both strings are UTF-8 encoded in EncryptRJ256, where a 256-bit key and block size require
	/// each to encode to exactly 32 bytes, or CreateEncryptor throws.
	/// </summary>
	private string sKy = "REPLACE_WITH_32_CHAR_SECRET_KEY_";
	private string sIV = "REPLACE_WITH_32_CHAR_SECRET_IV__";

	public float waitTimer;

	/// <summary>
	/// Because this flag is static, it covers every caller; a sync that starts while another holds
	/// it returns at once, and both sync methods release it on success and on error.
	/// </summary>
	public static bool isLock = false;	//同期時のチップの不都合を避ける

	/// <summary>
	/// Set at 09:00 UTC instead of midnight; limitCallShare adds server seconds to it before
	/// formatting.
	/// </summary>
	private static DateTime UNIX_EPOCH = new DateTime(1970, 1, 1, 9, 0, 0, DateTimeKind.Utc);

	public string igaworks_appkey = string.Empty;		//IGAWorks AppKey
	public string igaworks_hashkey = string.Empty;	//IGAWorks HashKey

	public string serverErrorMes = "The network connection has been interrupted, you need to reload the page.\n\nこのアプリはネットワークに接続する必要があります。\nネットワーク環境をお確かめの上、\nアプリを再起動してください。";

	//Init
	void Awake () {
		
		//「IGA WORKSマネージャ」を初期化する
		IgaworksUnityPluginAOS.InitPlugin();
		//起動したときにセッションを開始したいので、startApplication()を実行する
		IgaworksUnityPluginAOS.Common.startApplication();
		//セッションを開始する
		IgaworksUnityPluginAOS.Common.startSession();
		

		// The plugin calls above still run on a duplicate instance before it is destroyed.
		if(ins != null && ins != this)
		{
			Destroy(this.gameObject);
			return;
		}else{
			ins = this;
		}
		
		//子オブジェクトを登録
		obj = new Dictionary<string, GameObject> ();
		// Dictionary.Add throws if two children share a name.
		foreach (Transform t in transform) {
			obj.Add(t.gameObject.name, t.gameObject);
		}
		callcnt = 0;

		//クライアント識別用
		uid = SystemInfo.deviceUniqueIdentifier;
		pass = EncryptRJ256(sKy, sIV, uid);
		device = SystemInfo.operatingSystem;


		DontDestroyOnLoad(gameObject);

	}

	void Start () {
		StartCoroutine( Init() );
	}
	/// <summary>
	/// サーバーから設定ファイルを取得
	/// </summary>
	public IEnumerator Init(){
		
		WWWForm form = new WWWForm ();
		form.AddField ("appname", SylaRiaFramework.App.name);
		form.AddField ("filename", SylaRiaFramework.App.confFileName );
		form.AddField ("datatype", "conf" );
		form.AddField ("platform", "Android" );

		// If the time fetch fails or the lock is held, ServerToLocal returns early and Init still
		// goes on to the config download.
		yield return StartCoroutine( ServerToLocal() );



		using (WWW www = new WWW (SylaRiaFramework.Server.AMS_DOWNLOAD, form)) {
			yield return www;
			// On success, the config is written, bound and the hints are loaded before Next and
			// the scene change.
			if( www.error == null ){
				File.WriteAllText(Application.persistentDataPath + "/" + SylaRiaFramework.App.confFileName, www.text);
				Debug.Log( www.text );
				SylaRiaFramework.Server.SetBind();
				LoadHint();
				Next ();
				
				Application.LoadLevel("Title");

			}else{
				// A failed download leaves quitting the app as the only way out.
				DialogManager.Instance.ShowSubmitDialog( "接続エラー", serverErrorMes, delegate(bool b){
					Application.Quit();
				});
			}
			
		}
	}

	//ヒントデータロード
	private void LoadHint(){
		TextAsset TA = Resources.Load<TextAsset> ("Data/hint");   
		// The loop starts at 1, so row 0 is never read. A row with six or more fields, such as
		// "a,b,h,x,h2,x2", sets hintText to h, answerText to x, hintText2 to h2 and answerText2 to
		// x2 for stage i.
		string[] strArr = TA.text.Split ("\n" [0]);
		string[] strArr2;
		for (int i = 1; i < G.MAXSTAGE+1; i++) {
			strArr2 = strArr [i].Split ("," [0]);
			if (strArr2.Length > 5) {
				G.hintText [i] = strArr2 [2];
				G.hintText2 [i] = strArr2 [4];
				G.answerText [i] = strArr2 [3];
				G.answerText2 [i] = strArr2 [5];
			}
		}
		// Row MAXSTAGE is read again with no length check, so it needs at least six fields or
		// indexing [5] throws.
		strArr2 = strArr [G.MAXSTAGE].Split ("," [0]);
		G.answerText [G.MAXSTAGE] = strArr2 [3];
		G.answerText2 [G.MAXSTAGE] = strArr2 [5];
		G.initFinishedPrefab++;
	}

	public void Next(){

		// Each call activates one child in callProcess order; with four entries, a fifth call does
		// nothing.
		if (callcnt >= callProcess.Length) {
			return;
		}
		obj[callProcess[callcnt++]].SetActive (true);
	}


	//ローカルの進捗情報をサーバーに反映
	public IEnumerator LocalToServer(Action<bool> callback = null){
		 
		yield return StartCoroutine( GetNowTime() );
		// Returns without calling callback when the time fetch fails or the lock is held.
		if( time == string.Empty ) yield break;
			if( isLock ){
			Debug.Log("同期がロックされています.");
			yield break;

		}
		isLock = true;

		// After a half-second wait, G.stockTapPoints is added to the chip count and then zeroed,
		// so the same points are not added twice.
		TapjoyLib.instance.GetTapPoints ();
		yield return new WaitForSeconds (0.5f);
		SylaRiaFramework.User.chip = G.stockTapPoints + SylaRiaFramework.User.chip;
		Debug.Log ("get tapjoy point :" + G.stockTapPoints);
		G.stockTapPoints = 0;
		//サーバー反映処理
		string key = EncryptRJ256( sKy, sIV, uid + pass + time + "sylaria");
		WWWForm form = new WWWForm ();
		form.AddField ("uid", uid );
		form.AddField ("pass", pass );
		form.AddField ("time", time );
		form.AddField ("key", key );
		form.AddField ("device", device );
		form.AddField ("chip", SylaRiaFramework.User.chip );
		
		using (WWW www = new WWW (SylaRiaFramework.Server.AMS_LOCAL_TO_SERVER, form)) {
			yield return www;
			// On error the lock is released and callback gets false; the dialog button returns to
			// Title.
			if( www.error != null ){
				
				string title = "接続エラー";
				string msg = serverErrorMes;

				DialogManager.Instance.ShowSubmitDialog( title, msg , delegate(bool b){
					Application.LoadLevel( "Title" );
				});
				
				isLock = false;
				if( callback != null ) callback( false );
				yield break;
			}
			Debug.Log( "" + www.text );
		}

		isLock = false;
		if( callback != null ) callback( true );
	}

	//サーバー上の進捗情報をローカルに反映
	public IEnumerator ServerToLocal( bool isShowRenewInfo = false){
		yield return StartCoroutine( GetNowTime() );
		if( time == string.Empty ) yield break;
		if( isLock ){
			Debug.Log("同期がロックされています.");
			yield break;
		}
		isLock = true;
		//サーバー反映処理
		string key = EncryptRJ256( sKy, sIV, uid + pass + time + "sylaria");
		WWWForm form = new WWWForm ();
		form.AddField ("uid", uid );
		form.AddField ("pass", pass );
		form.AddField ("time", time );
		form.AddField ("key", key );
		form.AddField ("device", device );
		form.AddField ("p", "0" );
		form.AddField ("appc", "0" );
		using (WWW www = new WWW (SylaRiaFramework.Server.AMS_SERVER_TO_LOCAL, form)) {
			yield return www;
			if( www.error != null ){
				
				string title = "接続エラー";
				string msg = serverErrorMes;
				
				DialogManager.Instance.ShowSubmitDialog( title, msg, delegate(bool b){
					Application.LoadLevel( "Title" );
				});
				
				isLock = false;
				yield break;
			}

			
			int oldchip = SylaRiaFramework.User.chip;
			Debug.Log("---before:" + oldchip);
			// A failed TryParse writes 0 into chip, so the old value is restored. For example, old
			// 100 with reply "150" sets 150, and with isShowRenewInfo the dialog reports 50 gained
			// while passing 0 to AddChip.
			if( !int.TryParse( www.text, out SylaRiaFramework.User.chip ) ) SylaRiaFramework.User.chip = oldchip;
			int newchip = SylaRiaFramework.User.chip;
			Debug.Log("---after:" + newchip);
			if( newchip > oldchip && isShowRenewInfo ){
				int chip = newchip - oldchip;
				if( G.language == 0 ) {
					DialogManager.Instance.AddChip( 0, chip + " " + SylaRiaFramework.Server.GetBind( "virtual_coin" ) + " 獲得しました!" );
				}else if( G.language == 1 ) {
					DialogManager.Instance.AddChip( 0, chip + " " + SylaRiaFramework.Server.GetBind( "virtual_coin_en" ) + " get!" );
				}
			}
		}

		isLock = false;
	}

	public IEnumerator GetNowTime(){
		// Cleared first so that any failure leaves it empty for the caller.
		time = string.Empty;
		using (WWW www = new WWW (SylaRiaFramework.Server.AMS_TIME)) {
			yield return www;
			if( www.error != null ){
				yield break;
			}
			time = www.text;
		}
	}

	//SNS共有時の報酬制限
	public IEnumerator limitCallShare( Action<bool> callback ){
		yield return StartCoroutine( GetNowTime() );
		if( time == string.Empty ) {
			Debug.Log("時間取得に失敗.");
			yield break;
		}

		int nowCallCnt = 0;
		if( PlayerPrefs.HasKey( "nowCallCnt" ) ) nowCallCnt = PlayerPrefs.GetInt( "nowCallCnt" );
		long nowTime = 0;
		long.TryParse( time , out nowTime );

		long oldTime = 0;
		if( PlayerPrefs.HasKey("oldTime") ) long.TryParse( PlayerPrefs.GetString("oldTime"), out oldTime);

		int callLimit = 0;
		int.TryParse( SylaRiaFramework.Server.GetBind( "limitShare_limit" ) , out callLimit);

		long nowTimeDiff = 0;
		long oldTimeDiff = 0;
		// The format string comes from the server. With a hypothetical "yyyyMMdd", a stored
		// oldTime of 0 formats to 19700101, which is not zero. A format that yields non-numeric
		// text parses to 0 and aborts the check without a callback.
		long.TryParse(UNIX_EPOCH.AddSeconds( nowTime ).ToString( SylaRiaFramework.Server.GetBind( "limitShare_diff" )), out nowTimeDiff);
		long.TryParse(UNIX_EPOCH.AddSeconds( oldTime ).ToString( SylaRiaFramework.Server.GetBind( "limitShare_diff" )), out oldTimeDiff);

		if( nowTimeDiff == 0 || oldTimeDiff == 0 ){
			Debug.Log("データの取得に失敗");
			yield break;
		}

		Debug.Log("a:" + nowTimeDiff + "/b:" + oldTimeDiff + "");

		// For example, with limit 3 and a stored count of 3, rewards are refused until the
		// formatted now reaches the stored value; the count then resets, and this call makes it 1.
		if( nowTimeDiff >= oldTimeDiff ){
			nowCallCnt = 0;
		}
		long dt = 0;
		// callback runs before PlayerPrefs is updated. On success, oldTime becomes now plus
		// limitShare_diff_time seconds, and the count is saved in both branches.
		if( nowCallCnt < callLimit ){
			nowCallCnt++;
			callback( true );
			long.TryParse( SylaRiaFramework.Server.GetBind( "limitShare_diff_time" ), out dt );
			PlayerPrefs.SetString( "oldTime", nowTime + dt + "" );
		}else{
			callback( false );
		}
		PlayerPrefs.SetInt( "nowCallCnt", nowCallCnt );

	}

	//復元ボタン処理
	public IEnumerator Renew(){
		//サーバー上の情報をローカルに反映
		yield return StartCoroutine( ServerToLocal( true ) );
		//ローカルの情報をサーバーに反映
		yield return StartCoroutine( LocalToServer(null) );
	}
	
	//レビューチップ取得
	public IEnumerator RenewPopupReviewChip(){
		//レビューページを開き、サーバー上の情報をローカルに反映
		Application.OpenURL( SylaRiaFramework.Server.GetBind( "popupReviewURL" ) );
		// The pull has no result flag, so the review chips below are granted whether or not it
		// succeeded.
		yield return StartCoroutine( ServerToLocal() );
		int addChip = int.Parse( SylaRiaFramework.Server.GetBind( "popupReviewChip" ) );
		if( G.language == 0 ) {
			DialogManager.Instance.AddChip( addChip , addChip + " " + SylaRiaFramework.Server.GetBind( "virtual_coin" ) + " 獲得しました!" );
		}else if( G.language == 1 ) {
			DialogManager.Instance.AddChip( addChip , addChip + " " + SylaRiaFramework.Server.GetBind( "virtual_coin_en" ) + " get!" );
		}
		SylaRiaFramework.User.popupReviewCnt++;
		// The incremented review count is stored as text under "reviewPopupCnt".
		SylaRiaFramework.User.SetData( "reviewPopupCnt" , SylaRiaFramework.User.popupReviewCnt + "");
	}

	/// <summary>
	/// Encrypts with Rijndael using 256-bit key and block, CBC mode and zero padding, then returns
	/// base64. Equal inputs always give equal output. For example, 40 bytes of UTF-8 pad to 64
	/// bytes of ciphertext, which encode to 88 characters.
	/// </summary>
	public static string EncryptRJ256( string prm_key , string prm_iv , string prm_text_to_encrypt )
	{
		RijndaelManaged RijndaelCipher = new RijndaelManaged();
		
		RijndaelCipher.Padding = PaddingMode.Zeros;
		RijndaelCipher.Mode = CipherMode.CBC;
		
		RijndaelCipher.KeySize = 256;
		RijndaelCipher.BlockSize = 256;
		byte[] encryptedText;
		byte[] key;
		byte[] IV;

		key = System.Text.Encoding.UTF8.GetBytes( prm_key );
		IV = System.Text.Encoding.UTF8.GetBytes( prm_iv );



		ICryptoTransform Encryptor = RijndaelCipher.CreateEncryptor( key , IV );
		
		MemoryStream msEncrypt = new MemoryStream();
		CryptoStream csEncrypt = new CryptoStream( msEncrypt , Encryptor , CryptoStreamMode.Write );
		
		byte[] toEncrypt = System.Text.Encoding.UTF8.GetBytes( prm_text_to_encrypt );
		
		csEncrypt.Write( toEncrypt , 0 , toEncrypt.Length );
		csEncrypt.FlushFinalBlock();
		
		encryptedText = msEncrypt.ToArray();
		
		return Convert.ToBase64String( encryptedText );
		
	}
}
