/*
 * Runs between the stage picker and gameplay. On start it either enters ending mode, when G.stage
 * equals G.MAXSTAGE, or advances G.stage, saves progress and starts a coroutine that reads the
 * stage's CSV rows and downloads any image IDs that are not bundled or already loaded. When the
 * coroutine sets G.isLoadedStage, Update loads the GamePlay scene. In ending mode, Update instead
 * forwards taps to the hit object's HitRoutine.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using SylaRiaFramework;

public class Loading : MonoBehaviour {

	/// <summary>
	/// When true, taps are forwarded to hit objects and the scene does not move on to GamePlay
	/// until G.isLoadedStage is set.
	/// </summary>
	private bool isEnding = false;

	public GUISkin skin;
	public GameObject stageComplete;
	public GameObject blackFill;

	private float timer = 0f;

	//エンディング用
	private GUIStyle style = null;
	private GUIStyleState styleState = null;
	private string storyText = string.Empty;
	private int cntNewLine = 0;

	private static Texture2D downloadTexture = null;

	private void Start () {

		// The texture is static, so it is created on the first Loading scene and reused for every
		// later download.
		if(downloadTexture == null) downloadTexture = new Texture2D(16, 16, TextureFormat.ATC_RGBA8, false);

		timer = 0f;

		// Cleared here so that Update waits for the coroutine before leaving for GamePlay.
		G.isLoadedStage = false;

		isEnding = false;
		G.isBackPause = false;
		G.isHint = false;
		G.isGetPointTapjoy = false;


		if(G.stage == G.MAXSTAGE){ 

			style = new GUIStyle();
			style.wordWrap = true;
			styleState = new GUIStyleState();
			
			// The font scales with screen width, 48 px at 1080 wide; a 720-wide screen gives
			// 48*720/1080 = 32.
			style.fontSize = 48 * Screen.width / 1080;

			style.normal = styleState;

			storyText=string.Empty;


			isEnding = true;

			Instantiate(stageComplete,new Vector3(0f,0.53f,-9f),Quaternion.identity);

			SoundManager.Instance.StopSE();

			if(G.playingBGM != 1)
			{
				G.playingBGM = 1;
				
				SoundManager.Instance.StopBGM();
				SoundManager.Instance.PlayBGM(G.playingBGM);
			}

		}else{
			// A stage below 1 becomes 0 and is then incremented to 1; otherwise, for example,
			// stage 4 becomes 5.
			if(G.stage < 1) G.stage = 0;
			G.stage++;
			
			// clearStage is only raised when the new stage exceeds it by more than one: with
			// clearStage 3, stage 5 sets it to 5, while stage 4 leaves it at 3.
			if(G.stage > G.clearStage + 1) G.clearStage = G.stage;
			
			PlayerPrefs.SetInt("stage",G.clearStage);

			StartCoroutine(GetStageDataLocal());
		}
	}


	private void Update () {
			
		if(Input.GetKey(KeyCode.Escape)) if(!G.isBackPause) Application.LoadLevel("Title");

		// With this flag set, nothing below runs until 0.7 s have passed since Start reset the
		// timer.
		if(G.isIndooorsShow){
			timer += Time.deltaTime;
			if(timer < 0.7f) return;
		}

		if(G.isLoadedStage){
			Instantiate(blackFill,new Vector3(0f,0f,-9.9f),Quaternion.identity);
			Application.LoadLevel("GamePlay");
		    return;
		}

		if(!isEnding) return;

		if(G.TouchBegan()){
			RaycastHit2D hit = G.JudgeHit();
			if(hit){
				hit.collider.gameObject.SendMessage("HitRoutine");
			}
		}
	}


	private IEnumerator GetStageDataLocal() {

		int continueID = 0;

		Debug.Log("------G.stage:"+G.stage);

		// Stage 99 picks a variant file by game-over count: 1 to 3 loads stage99_1, and 4 or more
		// loads stage99_2.
		if(G.stage == 99){
			if(App.cntGameOver >= 1 && App.cntGameOver <= 3){
				continueID = 1;
			}else if(App.cntGameOver >= 4){
				continueID = 2;
			}
		}else if(G.stage == 99){
			if(App.cntGameOver >= 1 && App.cntGameOver <= 1){
				continueID = 1;
			}else if(App.cntGameOver >= 2){
				continueID = 2;
			}
		}

		if(continueID == 0){
			G.wwwText = Resources.Load<TextAsset>("Data_" + Server.GetBind("debug_csv") + "/stage"+G.stage).text.Split ("\n" [0]);
			
		}else{
			G.wwwText = Resources.Load<TextAsset>("Data_" + Server.GetBind("debug_csv") + "/stage"+G.stage+"_"+continueID).text.Split ("\n" [0]);
		}
		
		// The first two rows are headers.
		int skipcnt = 2;	
		    foreach (var line in G.wwwText) {

			if (skipcnt > 0) {
				skipcnt--;
				continue;
			}

			int id = 0;

			string[] columns = line.Split (","[0]);

			// The first column may hold "a|b". The ID comes from a, or from b when a parses as 0,
			// so "|57" gives 57. Rows with no nonzero ID are skipped.
			string[] strID = columns[0].Split("|"[0]);


			int.TryParse(strID[0],out id);

			if(id == 0 && strID.Length >= 2) int.TryParse(strID[1],out id);

			if(id == 0) continue;

			bool isLocal = false;
			
			// IDs listed in G.localCommonID are bundled and are never downloaded.
			for(int i=0;i<G.localCommonID.Length;i++){
				if(id == G.localCommonID[i]){
					isLocal = true;
					break;
				}
			}
			
			
			// Each image is fetched only once while it stays in G.sprites. A download error
			// abandons the stage and returns to Title.
			if(!isLocal && !G.sprites.ContainsKey(id)){
				using (WWW www = new WWW("http://assets.example/Image/common" + id +".png")){
					yield return www;
					
					if(www.error != null){
				    	Application.LoadLevel("Title");
						yield break;
					}

					// The saved file is the image the share buttons attach through G.screenshotID.
					File.WriteAllBytes( Application.persistentDataPath + "/common" + id +".png",www.bytes );
					
					www.LoadImageIntoTexture(downloadTexture);
					
					Texture2D texture = www.texture;
					G.sprites.Add(id,Sprite.Create(texture,new Rect(0,0,texture.width,texture.height),Vector2.up));
					
					G.screenshotID = id;
				}
			}
		}

		// A stage past MAXSTAGE without G.isIndooorsShow stays in ending mode instead of loading
		// GamePlay.
		if(G.stage == G.MAXSTAGE + 1 && !G.isIndooorsShow){
			isEnding = true;
		}else{
			G.isLoadedStage = true;
		}
	}
	
	private void OnGUI(){
		if(!isEnding) return; 
	}
}
