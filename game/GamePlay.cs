/*
 * Runs one stage of play. Start resets the shared G flags, picks the background music and reads
 * G.wwwText. Entry 1 of G.wwwText holds the five starting item ids, a background number and an
 * optional story number; each entry from 2 on describes one object. MakeObject builds the objects
 * either at once or, when a story screen comes first, from Update once G.isExplained is raised.
 * Update then watches the G flags that objects raise to show the clear or continue screen, redraws
 * the item bar, and passes each touch to the object hit under it.
 */
using UnityEngine;
using UnityEngine.UI;

public class GamePlay : MonoBehaviour {
	
	public GameObject prefab;
	public GameObject bg_black;
	public GameObject background;
	public GameObject bg_clear;
	public GameObject explain;
	public GameObject bg_continue;
	public GameObject AdSelectPage;
	
	private int pastStage;
	/// <summary>
	/// Indexed directly by the item id stored in G.itembox, so every id used in stage data must be
	/// below the array length.
	/// </summary>
	public Sprite[] ItemBoxTex = new Sprite[31];
	public Sprite blankItemBox;
	
	public GameObject[] ItemBox = new GameObject[5];
	private SpriteRenderer[] srItemBox = new SpriteRenderer[5];
	/// <summary>
	/// The last id drawn in each slot, so a slot's sprite is reassigned only when its id changes.
	/// </summary>
	private int[] pastItemBox = new int[5];
	
	public GUISkin skin;
	public GUISkin resultSkin;
	public GUISkin endingSkin;
	private Vector2 scrollPosition;
	
	private string hintText = string.Empty;
	private string answerText = string.Empty;
	private string storyText = string.Empty;
	private int cntNewLine;
	
	private GUIStyle style;
	private GUIStyleState styleState;
	private bool isContinueInit;
	
	private int bg_gameplay;
	
	/// <summary>
	/// Static, so the count survives scene reloads, and the clear and continue paths add to the
	/// same counter.
	/// </summary>
	private static int adCount2 = 0;
	public GameObject exp;
	
	// Use this for initialization
	void Start () {
		style = new GUIStyle ();
		style.wordWrap = true;
		styleState = new GUIStyleState ();
		
		
		G.isHint = false;	
		G.inputTrigger = false;
		G.itemSelect = 0;
		G.commonFlag = 0;
		G.isFade = false;
		G.isFlagSound = false;
		G.isNextStage = false;
		G.isHint = false;
		G.isBackPause = false;
		G.isShowHint = false;
		G.isShowAnswer = false;
		G.isHT = false;
		
		G.isResult = false;
		G.isExplain = false;		
		G.isExplained = false;
		
		G.lockImageID32 = 0;
		G.lockImageID33 = 0;
		
		G.isGameStart = false;
		isContinueInit = false;
		G.isTapjoyShowing = false;
		G.isGetPointTapjoy = false;
		
		hintText = string.Empty;
		answerText = string.Empty;
		storyText = string.Empty;
		scrollPosition = Vector2.zero;
		
		SylaRiaFramework.App.cntInterstitialInPlaying = 0;
		
		SoundManager.Instance.StopSE();
		// The music restarts only when another track is playing, so replaying a stage keeps track
		// 2 running without a restart.
		if(G.playingBGM!=2)
		{
			G.playingBGM = 2;
			SoundManager.Instance.StopBGM();
			SoundManager.Instance.PlayBGM(G.playingBGM);
		}
		
		
		// Scales the font from a 1080-pixel-wide reference; at 720 pixels wide the size is
		// 48*720/1080 = 32.
		style.fontSize = 48 * Screen.width / 1080;
		
		style.normal = styleState;
		
		// Entry 0 is unused and entry 1 is the header, so with two or fewer entries there is no
		// object line and the stage is left unbuilt.
		if(G.wwwText.Length<=2)
			return;
		
		// load item box. ex. 0,0,0,0,0,1
		string[] itemboxString = G.wwwText[1].Split(',');		
		for(int i=0;i<5;i++)
		{
			// The first five header fields fill the item bar slots in order.
			G.itembox[i] = int.Parse ( itemboxString[i] );
		}
		
		bg_gameplay = int.Parse ( itemboxString[5] );
		background.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("bg" + bg_gameplay);		
				
		//check story is exist
		bool storyExist = false;
		
		if(itemboxString.Length>=6)
		{
			// A seventh header field that contains a digit selects the story image bg_storyN on
			// the explain prefab and delays object creation.
			if(itemboxString.Length>6 && System.Text.RegularExpressions.Regex.IsMatch(itemboxString[6], @"\d"))
			{
				storyExist = true;
				
				Transform stext = explain.GetComponent<Transform>().FindChild("bg_story");
				stext.gameObject.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("bg_story" + int.Parse ( itemboxString[6] ));
			}
		}
		else
		{
			Transform stext = explain.GetComponent<Transform>().FindChild("bg_story");
			stext.gameObject.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("bg_story" + int.Parse ( itemboxString[6] ));
		}
		
		if(storyExist)
		{
			// Stage 1 gets the exp prefab instead, and no pause flags are set here.
			if(G.stage == 1)
			{
				Instantiate(exp, new Vector3(0, 0, -9.5f), Quaternion.identity);
			}
			else
			{
				// The objects are not made yet; Update calls MakeObject after the story screen
				// sets G.isExplained.
				G.isExplain = true;
				G.isBackPause = true;
				Instantiate(explain, new Vector3(0, 0, -9.5f), Quaternion.identity);
			}
		}
		else
		{
			MakeObject ();
			G.isGameStart = true;
		}
		G.isContinue = false;
	}
	
	/// <summary>
	/// Creates one prefab per object line from index 2 on, skipping lines whose first field has no
	/// digit. The name line_i and the index i passed to SetState let GeneralObject find linked
	/// objects and key its shared per-line data, so both must stay the line index.
	/// </summary>
	public void MakeObject()
	{
		GameObject obj;
		GeneralObject gObj;		
		
		//load line data.
		//G.wwwText must be insert null data at top.
		for(int i=2;i<G.wwwText.Length;i++)
		{		
			string[] s = G.wwwText[i].Split(',');
			if(!System.Text.RegularExpressions.Regex.IsMatch(s[0], @"\d"))
				continue;
			
			obj = Instantiate(prefab, Vector3.zero, Quaternion.identity) as GameObject;
			obj.gameObject.name = "line_" + i;
			
			gObj = obj.GetComponent<GeneralObject>();
			gObj.SetState(s, i);		
		}
	}
	
	/// <summary>
	/// Runs before Start and caches the slot renderers. pastItemBox starts at 0, so a slot whose
	/// item is 0 keeps its scene sprite until an item arrives.
	/// </summary>
	void Awake(){
		bg_black.GetComponent<SpriteRenderer>().color = new Color(1.0f, 1.0f, 1.0f, 0.8f);
		
		for(int i=0;i<5;i++)
		{
			pastItemBox[i] = 0;
			srItemBox[i] = ItemBox[i].GetComponent<SpriteRenderer>();
		}		
		
	}
	
	// Update is called once per frame
	void Update () {
		
		// All stage logic below pauses while the story screen is up; the input polling at the end
		// still runs.
		if(G.isExplain == false){
			
			//read explanation
			if(G.isExplained)
			{
				G.isGameStart = true;
				G.isExplained = false;
				MakeObject();
			}
			
			
			//game clear!!
			if(G.isNextStage)
			{
				G.isIndooorsShow = false;
				G.isResult = true;
				G.isNextStage = false;
				G.isGameStart = false;
				Instantiate(bg_clear, new Vector3(0, 0, -9.7f), Quaternion.identity);
				Debug.Log ( "Clear!!"+G.stage );
				
				//CA Reward Campaign
				if(int.Parse(SylaRiaFramework.Server.GetBind("careward_stage")) == G.stage)
				{
					AD_CARewardCampaign.ins.NotifyPid(
						SylaRiaFramework.Server.GetBind("careward_pid"),
						SylaRiaFramework.Server.GetBind("careward_cpi")
					);
				}
				
				//Notify stage cpe
				if(int.Parse(SylaRiaFramework.Server.GetBind("tapjoy_stage_cpe")) == G.stage)
				{
					TapjoyLib.instance.NotifyPid(SylaRiaFramework.Server.GetBind("tapjoy_stage_cpe_id"));
				}
				
				if(G.stage == 70)	//hardcoding
					G.stage++;
				
				SoundManager.Instance.StopSE();
				SoundManager.Instance.PlaySE(37);
				
				//interstitial ad
				adCount2++;
				
				int tmpCnt = 5;
				// The interval comes from the server and defaults to 5 when missing or not a
				// number. With 3, an ad shows on every third clear or continue combined, since
				// both paths share adCount2.
				if(!int.TryParse(SylaRiaFramework.Server.GetBind("interstitial_cnt_at_clear"), out tmpCnt)) tmpCnt = 5;
				if(adCount2 >= tmpCnt)
				{				
					AD_AdMob.ins.InterstitialShow(false);
					adCount2 = 0;
				}
			}
			else if(G.isContinue)
			{
				// isContinueInit limits the continue screen and its counters to one run per scene
				// load, however long G.isContinue stays true.
				if(!isContinueInit)
				{
					isContinueInit = true;
					
					SylaRiaFramework.App.cntGameOver++;
					
					Instantiate(bg_continue, new Vector3(0, 0, -9.7f), Quaternion.identity);
					
					//interstitial ad
					adCount2++;
					
					int tmpCnt = 5;
					if(!int.TryParse(SylaRiaFramework.Server.GetBind("interstitial_cnt_at_continue"), out tmpCnt)) tmpCnt = 5;
					
					if(adCount2 >= tmpCnt)
					{
						AD_AdMob.ins.InterstitialShow(false);
						adCount2 = 0;
					}
				}
				G.isIndooorsShow = false;
			}
			
			//item clicked
			for(int i=1;i<6;i++)
			{
				int idx = i - 1;
				if(pastItemBox[idx] != G.itembox[idx])
				{
					pastItemBox[idx] = G.itembox[idx];
					srItemBox[idx].sprite = ItemBoxTex[G.itembox[idx]];
				}
			
				// Only the selected non-empty slot is drawn at full brightness; every other slot
				// is dimmed to half.
				if(G.itembox[idx] > 0)
				{
					if(G.itemSelect == i){
						srItemBox[idx].color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
					}
					else{
						srItemBox[idx].color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
					}
				}
				else{
					srItemBox[idx].color = new Color(0.5f, 0.5f, 0.5f, 1.0f);
				}
					
			}
		}
		
		G.InputAccel();		
		G.InputSlide();
	
		// A touch start is raycast and the hit object receives HitRoutine by message, which is how
		// GeneralObject gets taps and starts slides.
		if(G.TouchBegan())
		{
			RaycastHit2D hit = G.JudgeHit();
			if(hit)
			{
				hit.collider.gameObject.SendMessage("HitRoutine");
			}
		}
	}
	
	
}
