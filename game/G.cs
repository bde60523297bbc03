/*
 * The shared state of the game: flags, counters and arrays the screens read and set, and the
 * input helpers that turn the finger and the tilt into taps, slides and gravity.
 */
using UnityEngine;
using System.Collections.Generic;

public class G {

	public const int MAXSTAGE = 50;

	//進行
	public static int stage;
	public static int clearStage;
	public static int playingBGM;
	public static int initFinishedPrefab;
	public static string[] wwwText = new string[0];
	public static int screenshotID;
	public static int stockTapPoints;

	//言語 0:日本語 1:English
	public static int language = 0;
	public static bool isJapanese {
		get { return language == 0; }
		set { language = value ? 0 : 1; }
	}

	public static bool isTestMode = PlayerPrefs.GetInt("test", 0) == 1;
	public static int[] selectSecret = {0,0,1,1,0,1,0,1,1,1,0,0};
	public static int selectCnt;

	//アイテム 0:空 1-30:ItemBoxTexの番号
	public static int[] itembox = new int[5];
	public static int itemSelect;
	public static int commonFlag;
	public static int slidingNum = -1;
	public static int[] animeDB = new int[256];
	public static int lockImageID32;
	public static int lockImageID33;

	//同梱画像 (Resources/commonN)
	public static int[] localCommonID = {
		501,502,503,504,505,506,507,508,509,510,511,512,513,514,515,516,517,518,519,520,
		521,522,523,524,525,526,527,528,529,530,531,532,533,534,535,536,537,538,539,540,
		561,608,624,630,631,715,716,717,718,719,720,721,722
	};
	//ダウンロード済み画像
	public static Dictionary<int, Sprite> sprites = new Dictionary<int, Sprite>();

	public static string[] hintText = new string[MAXSTAGE + 1];
	public static string[] hintText2 = new string[MAXSTAGE + 1];
	public static string[] answerText = new string[MAXSTAGE + 1];
	public static string[] answerText2 = new string[MAXSTAGE + 1];

	//状態フラグ
	public static bool isTitleInit;
	public static bool isUnlockHint;
	public static bool isAndroidAd;
	public static bool isAdmobShowing;
	public static bool isTapjoyShowing;
	public static bool isGetPointTapjoy;
	public static bool isDestroyTitle;
	public static bool isIndooorsShow;
	public static bool isLoadedStage;
	public static bool isGameStart;
	public static bool isBackPause;
	public static bool isPushHintAnswer;
	public static bool isHint;
	public static bool isHT;
	public static bool isShowHint;
	public static bool isShowAnswer;
	public static bool isResult;
	public static bool isContinue;
	public static bool isNextStage;
	public static bool isExplain;
	public static bool isExplained;
	public static bool isFade;
	public static bool isFlagSound;
	public static bool inputTrigger;

	//入力
	public static float dx, dy;
	public static float gx, gy, gz;
	private static Vector3 lastTouch;

	public static bool TouchBegan(){
		return Input.GetMouseButtonDown(0);
	}

	public static bool TouchEnded(){
		return Input.GetMouseButtonUp(0);
	}

	//タッチ開始時のみ、指の下のオブジェクト
	public static RaycastHit2D JudgeHit(){
		if(!TouchBegan()) return new RaycastHit2D();
		Vector3 p = Camera.main.ScreenToWorldPoint(Input.mousePosition);
		return Physics2D.Raycast(new Vector2(p.x, p.y), Vector2.zero);
	}

	//このフレームの指の移動量
	public static void InputSlide(){
		Vector3 p = Input.mousePosition;
		if(TouchBegan() || !Input.GetMouseButton(0)){
			dx = 0;
			dy = 0;
		}else{
			dx = p.x - lastTouch.x;
			dy = p.y - lastTouch.y;
		}
		lastTouch = p;
	}

	public static void InputAccel(){
		Vector3 a = Input.acceleration;
		gx = a.x;
		gy = a.y;
		gz = a.z;
	}

	// The tilt reaches (x,y,z) on an axis when a positive value is met or passed, a negative one
	// met or gone below; a zero axis is not checked. flag 2: any checked axis is enough; any
	// other flag: every checked axis must reach it.
	public static bool isInputGravity(float x, float y, float z, int flag){
		int named = 0, reached = 0;
		Reach(gx, x, ref named, ref reached);
		Reach(gy, y, ref named, ref reached);
		Reach(gz, z, ref named, ref reached);
		if(named == 0) return false;
		return flag == 2 ? reached > 0 : reached == named;
	}

	private static void Reach(float g, float v, ref int named, ref int reached){
		if(v == 0) return;
		named++;
		if((v > 0 && g >= v) || (v < 0 && g <= v)) reached++;
	}
}
