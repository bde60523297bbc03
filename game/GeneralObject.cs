/*
 * Drives one stage object described by a comma-separated line. SetState stores the fields and
 * places the object on a 48-unit grid. Each frame, Update checks whether the object may react;
 * then the timer, gravity and slide routines, or a tap through HitRoutine, can set isChangeState.
 * ChangeState applies the line's effects on shared G state (items, flags, stage end) and rewrites
 * this object and possibly others through SetStateMini. ResetCollider swaps the sprite and
 * rebuilds the 2D collider whenever the image id changes.
 */
using UnityEngine;
using System.Collections;

public class GeneralObject : MonoBehaviour {
	
	private SpriteRenderer sr;
	private Transform tf;
	private string[] state;
	private int myname;
	public bool isConcreate;
	private int touchCnt;
	
	/// <summary>
	/// Touch behaviour taken from field 5: values over 1000 are gravity, otherwise a slide bitmask
	/// whose bit 1 marks a slide in progress.
	/// </summary>
	private int hitType;
	/// <summary>
	/// Horizontal distance slid since the slide began, compared with the threshold in field 6.
	/// </summary>
	private float slideDx;
	
	private bool isUpdate;
	private bool isUseItem;
	
	private float timer;
	private bool isTimer;
	
	private bool isHitJudge;
	private bool isChangeState;
	/// <summary>
	/// Frame image ids; in change mode the last entry is the frame time in hundredths of a second.
	/// </summary>
	private int[] animetions = new int[1];
	
	private int animeMode;	//0:Change 1:FadeAway
	private int animeCnt;
	private int animeCntPast;
	private float animeTimer;
	private float animeSpeed;
	public bool isDeleteItem;
	
	/// <summary>
	/// Per-axis gravity thresholds from field 6; a positive component also lets the object move
	/// along that axis.
	/// </summary>
	private float[] judgeVec = new float[3];
	private int judgeGravityFlag;	//flag

	public int debugAnimeID;

	void Awake () {
		sr = GetComponent<SpriteRenderer>();
		tf = GetComponent<Transform>();
		state = new string[1];
		myname = 0;
		isConcreate = false;
		touchCnt = 0;
		hitType = 0;
		slideDx = 0.0f;
		isUpdate = false;
		isUseItem = false;
		
		timer = 0;
		isTimer = false;
		isHitJudge = false;
		isChangeState = false;
		isDeleteItem = false;		
		animeTimer = 0;
		animeSpeed = 0;
		animeCnt = 0;
		animeCntPast = 0;
		animeMode = 0;
	}
	
	// Update is called once per frame
	void Update () {
		
		if(G.isBackPause == true || G.isResult == true || G.isContinue)
			return;
		
		// isUpdate stays false until SetState or SetStateMini has placed the object.
		if(isUpdate == false) return;

		//fix-start

		float tmpFixPosX = tf.position.x;
		float tmpFixPosY = tf.position.y;

		// Clamps x to the grid: 0 to 480 covers columns 1 to 11 at 48 units each.
		if(tmpFixPosX<0) tmpFixPosX = 0;
		if(tmpFixPosX>480) tmpFixPosX = 480;

		tf.position = new Vector3 ( tmpFixPosX, tmpFixPosY, tf.position.z );

		//fix-end
		
		isHitJudge = ConditionBeforeHitJudge();
				
		TimerRoutine();
		GravityRoutine();
		SlideRoutine();
		
		// The change runs after all three routines, so any of them can request it in the same
		// frame.
		if(isChangeState)
		{
			ChangeState();
			isChangeState = false;
		}
		
		AnimeRoutine();
	}
	
	private void AnimeRoutine()
	{
		animeTimer += Time.deltaTime;			
		if(animeMode == 0)
		{
			ChangeAnim();
		}
		else if(animeMode == 1)
		{
			FadeAwayAnim();
		}
		
	}
	
	/// <summary>
	/// Cycles over every entry but the last, which holds the speed; for 3|4|5|20, frames 3, 4 and 5
	/// change every 0.2 s.
	/// </summary>
	private void ChangeAnim()
	{
		if(animeTimer <= animeSpeed)
			return;
		
		animeTimer = 0;
		animeCnt++;
		if(animeCnt >= animetions.Length-1)
			animeCnt = 0;
		
		if(animeCntPast != animeCnt)
		{
			animeCntPast = animeCnt;
			StartCoroutine(ResetCollider(animetions[animeCnt]));
		}			
	}
	
	/// <summary>
	/// Fades alpha from 1 toward 0 over animeSpeed seconds; once the timer passes that, alpha keeps
	/// its last value.
	/// </summary>
	private void FadeAwayAnim()
	{
		if(animeTimer > animeSpeed)
			return;
		sr.color = new Color(1, 1, 1, 1 - animeTimer / animeSpeed);
	}
		
	/// <summary>
	/// Decides whether the object may react this frame. Field 7 requires that item to be selected.
	/// Field 8 requires all of its bits in G.commonFlag: 6 against 4 fails, since 4 &amp; 6 = 4. A
	/// field 10 from 1 to 99 gives an item, so a full item bar blocks the object.
	/// </summary>
	private bool ConditionBeforeHitJudge()
	{
		if(isConcreate == false) return false;
		
		if(state.Length>7 && int.Parse (state[7]) != 0)
		{
			//check selected item
			if(G.itemSelect == 0)
				return false;
			if(int.Parse (state[7]) != G.itembox[G.itemSelect-1])
				return false;
			isUseItem = true;
		}
		
		
		if(state.Length>8 )
		{
			int commonFlag = int.Parse (state[8]);		
			if(commonFlag > 0)
			{			
				if( (G.commonFlag & commonFlag) != commonFlag)
					return false;
				if(myname <= 0)
					return false;
			}
		}
		
		
		if(state.Length>5 && state[5] != string.Empty && int.Parse(state[5]) == 128)
		{
			isTimer = true;
		}
		
		if(state.Length>10 && int.Parse(state[10]) > 0 && int.Parse(state[10]) < 100)
		{
			int i;
			for(i=0;i<5;i++)
			{
				if(G.itembox[i] == 0)
					break;
			}
			if(i==5)
				return false;
		}
		
		return true;		
	}
	
	/// <summary>
	/// Counts only while the object may react, and any frame it can't resets the count. Fires once
	/// the time exceeds field 6 in seconds.
	/// </summary>
	private void TimerRoutine()
	{
		if(isHitJudge == false)
		{
			timer = 0;
			return;
		}
		if(isTimer == false)
			return;
		
		timer += Time.deltaTime;		
		if(timer > float.Parse( state[6] ) )
		{
			isChangeState = true;
			timer = 0;
		}		
	}
	
	/// <summary>
	/// Gravity types over 1000 test device tilt against judgeVec; 2000 and above also move the
	/// object by the tilt on each axis whose threshold is positive. A change clears hitType, which
	/// ends gravity handling.
	/// </summary>
	private void GravityRoutine()
	{		
		if(isHitJudge == false)
			return;
		
		if(hitType <= 1000)
			return;
		
		if(G.isInputGravity(judgeVec[0], judgeVec[1], judgeVec[2], judgeGravityFlag))	//flag
		{
			isChangeState = true;
		}
		
		if(hitType >= 2000)
		{
			float dx = judgeVec[0] > 0 ? G.gx : 0;
			float dy = judgeVec[1] > 0 ? G.gy : 0;						
			float dz = judgeVec[2] > 0 ? G.gz : 0;
			
			tf.position = new Vector3(tf.position.x + dx, tf.position.y + dy, tf.position.z + dz);
		}
		
		if(isChangeState)
			hitType = 0;
	}
	
	/// <summary>
	/// Runs only for the object named in G.slidingNum while bit 1 is set; hitType 1, 17 to 31 and
	/// above 48 are skipped. Bit 8 moves freely with no threshold. Bit 2 slides horizontally
	/// against the total slid distance; otherwise the slide is vertical against this frame's
	/// movement. Bit 4 makes the object follow the finger at a tenth of the movement.
	/// </summary>
	private void SlideRoutine()
	{		
		if(isHitJudge == false)
			return;
		
		if(hitType == 1)
			return;
		
		if( (hitType & 1) != 1)
			return;
		
		if( (hitType > 16 && hitType < 32) || hitType > 48)
			return;
		
		if(G.slidingNum != myname)
			return;
		
		//stop slide when the finger is no longer on the screen.
		if(G.TouchEnded())
		{			
			// A touch type with bit 4 set keeps sliding after the finger lifts.
			if( (int.Parse(state[5]) & 4) != 4)
			{			
				hitType = hitType - (hitType & 1);
				slideDx = 0.0f;
				G.slidingNum = -1;				
				return;
			}
		}
		
		float dirX;
		float dirY;
		if( (hitType & 8) == 8){
			dirX = G.dx;
			dirY = G.dy;
		}
		else if( (hitType & 2) == 2){
			slideDx += G.dx;
			dirX = G.dx;
			dirY = 0.0f;
		}
		else 
		{			
			dirY = G.dy;
			dirX = 0.0f;
		}
		
		if( (hitType & 4) == 4){			
			tf.position = new Vector3(tf.position.x + 0.1f*dirX, tf.position.y + 0.1f*dirY, tf.position.z);			
		}
		
		if( (hitType & 8) == 8)
			return;		
			
		if((hitType & 2) == 2)
		{
			float good = float.Parse(state[6]);
			// The sign of field 6 picks the direction: with -30, the state changes once slideDx
			// drops below -30.
			if(good > 0 && slideDx > good)
			{
				isChangeState = true;
			}
			if(good < 0)
			{
				if(slideDx < good)
				{
					isChangeState = true;
				}
			}
		}
		else
		{			
			float good = float.Parse(state[6]);
			if(good > 0 && G.dy > good)
			{
				isChangeState = true;
			}
			if(good < 0)
			{
				if(G.dy < good)
				{
					isChangeState = true;
				}
			}
		}
		
		if(isChangeState)
		{
			hitType = hitType - (hitType & 1);
			slideDx = 0.0f;
		}
		
	}
	
	/// <summary>
	/// 0 hides the object, 1 shows it, and 2 shows it and lets it react; other values leave
	/// visibility as it is but still turn reaction off.
	/// </summary>
	public void SetConcreate(int concreate)
	{
		isConcreate = false;
		switch(concreate)
		{
		case 0:
			renderer.enabled = false;
			break;
		case 1:
			renderer.enabled = true;
			break;
		case 2:
			renderer.enabled = true;
			isConcreate = true;
			break;
		}		
	}
	
	/// <summary>
	/// Parses the image field: a single id, FADE_AWAY|id|speed, or a list of frame ids ending with
	/// a speed in hundredths of a second. 0 and empty keep the current image; 998 clears the sprite
	/// without touching the collider.
	/// </summary>
	private void SetStateMappingID(string s)
	{
		if ( s == "0" )	return;
		if ( s == string.Empty )	return;
		
		string[] a = s.Split('|');
		animetions = new int[1];
		// A field with two parts falls through to the single-id case, which parses only the first
		// part.
		if(a.Length > 2)
		{
			if(a[0] == "FADE_AWAY")
			{
				animeMode = 1;
				animetions = new int[a.Length];
				int.TryParse(a[1], out animetions[0]);
				int.TryParse(a[2], out animetions[1]);
				animeSpeed = 0.01f * animetions[1];
			}
			else
			{
				animeMode = 0;
				animetions = new int[a.Length];
				for(int i=0;i<a.Length;i++)
				{
					animetions[i] = int.Parse(a[i]);
				}

				animeSpeed = 0.01f * animetions[animetions.Length - 1];
			}
		}
		else
			animetions[0] = int.Parse(a[0]);
		
		if(animetions[0] == 998)
		{
			sr.sprite = null;
		}
		else
		{
			StartCoroutine(ResetCollider(animetions[0]));
		}
	}
	
	/// <summary>
	/// Applies a five-field replacement state of image, column, row, layer and visibility, where an
	/// empty field keeps the current value. The touch type and effects stay those of the original
	/// line.
	/// </summary>
	public void SetStateMini(string[] s, int line)
	{
		isUseItem = false;
		isUpdate = false;
		isHitJudge = false;
		isTimer = false;
		
		myname = line;
		SetStateMappingID(s[0]);

		float x;
		if(s[1] != string.Empty)
			x = (float.Parse(s[1]) - 1) * 48;
		else
			x = tf.position.x;
		
		float y;
		if(s[2] != string.Empty)
			y = (float.Parse(s[2]) + 1) * -48;
		else
			y = tf.position.y;
		
		float z;
		if(s[3] != string.Empty)
			z = -float.Parse(s[3]);
		else
			z = tf.position.z;

		tf.position = new Vector3(x, y, z);
		
		if(s[4] != string.Empty)
			SetConcreate(int.Parse(s[4]));
		
		isUpdate = true;		
	}
	
	/// <summary>
	/// Full setup from an object line; myname becomes the line index used by G.slidingNum,
	/// G.animeDB and the line_ names.
	/// </summary>
	public void SetState(string[] s, int line)
	{
		isUpdate = false;
		isHitJudge = false;
		isTimer = false;
		judgeGravityFlag = 0;
		
		myname = line;
		state = new string[s.Length];
		for(int i=0;i<s.Length;i++)
		{
			state[i] = s[i];
		}

		SetStateMappingID(s[0]);

		string[] ss;
		// Field 7 may read id|1, meaning the item is removed from the bar when used; only the id
		// is kept in state.
		if(s.Length > 7)
		{
			ss = s[7].Split('|');
			if(ss.Length > 1)
			{
				if(ss[1] == "1")
				{
					isDeleteItem = true;
				}

				state[7] = ss[0];
			}
		}
		
		//judgeVec init
		for(int i=0;i<3;i++)
		{
			judgeVec[i] = 0.0f;
		}
		
		//hasempty check
		if(s.Length>6 && s[5] != string.Empty)
		{
			int tmp = int.Parse (s[5]);
			// Strips 1000 once or twice to get the gravity flag: 2003 gives flag 3, and 1005 gives
			// flag 5.
			if(tmp > 1000)
			{
				tmp -= 1000;
				
				if(tmp > 1000)
				{
					tmp -= 1000;
				}
				judgeGravityFlag = tmp;
				
				ss = s[6].Split('|');
				if(ss[0] != string.Empty)
					judgeVec[0] = float.Parse(ss[0]);
				if(ss.Length >= 2)
				{	
					if(ss[1] != string.Empty)
						judgeVec[1] = float.Parse(ss[1]);
					if(ss.Length == 3)
					{
						if(ss[2] != string.Empty)
							judgeVec[2] = float.Parse(ss[2]);
					}
				}
			}
		}

		
		// Grid to world: column 3, row 2 gives x = 96, y = -144.
		float x = 48 * ( float.Parse(s[1]) - 1);
		float y = -48 * ( float.Parse(s[2]) + 1 );
		float z = -float.Parse(s[3]);
		tf.position = new Vector3(x, y, z);
		
		SetConcreate(int.Parse(s[4]));
		isUpdate = true;
		
		// An empty touch type is stored as 0, so later int.Parse calls on field 5 succeed.
		if(s[5]==string.Empty)
		{
			state[5] = "0";
			return;
		}
		
		int touchtype = int.Parse(s[5]);
		if(touchtype == 1)
			return;
		else if(touchtype == 128){
			isTimer = true;
			timer = 0;
			return;
		}
		else if(touchtype > 1000)	// gravity
		{
			hitType = touchtype;
		}
		else
		{
			// Bit 1 is cleared, so a slide starts only after HitRoutine sets it.
			hitType = int.Parse(s[5]) - (int.Parse(s[5]) & 1);
			slideDx = 0.0f;
		}
	}
	
	/// <summary>
	/// GamePlay calls this by message on a touch start. When the object may not react, types from
	/// 32 up lose the slide bit and types below 32 are reset to 0. Tap type 1 changes state after
	/// field 6 taps; any other type claims G.slidingNum and starts a slide.
	/// </summary>
	public void HitRoutine()
	{
		if(G.isBackPause == true || G.isResult == true)
			return;
		
		if(isHitJudge == false)
		{
			if(hitType>=32)
			{
				hitType = hitType - (hitType & 1);
			}
			else
				hitType = 0;
			
			return;
		}
		
		// == touch type == 
		if(int.Parse(state[5]) == 1){
			touchCnt++;
			if(touchCnt >= int.Parse( state[6]))
			{
				isChangeState = true;
			}
			return;
		}
		
		// == slide type == 
		G.slidingNum = myname;
		hitType |= 1;
	}
	
	private void SoundConfig()
	{			
		int anime = G.animeDB[myname] - 1;
		Debug.Log("image number" + anime);
		Debug.Log("line number" + myname);
		
		// Sounds are chosen by line number for stages up to 100.
		if(G.stage <= 100)
			if(myname >= 4 && myname <= 45)
				SoundManager.Instance.PlaySE(1);
		if(G.stage <= 100)
			if(myname >= 55 && myname <= 57)
				SoundManager.Instance.PlaySE(1);
		
		if(G.stage <= 100)
			if(myname >= 67 && myname <= 69)
				SoundManager.Instance.PlaySE(1);
		
		if(G.stage <= 100)
			if(myname == 60)
				SoundManager.Instance.PlaySE(2);
		
		if(G.stage <= 100)
			if(myname == 72)
				SoundManager.Instance.PlaySE(3);
	}
	
	/// <summary>
	/// Applies the line's effects in order: sound unless field 10 is 101, item removal, flags, the
	/// field 10 action, then the new states.
	/// </summary>
	private void ChangeState()
	{
		if(int.Parse (state[10]) != 101)
		{
			SoundConfig ();
		}

		if(isUseItem && G.itemSelect>0 && isDeleteItem)
		{
			G.itembox[G.itemSelect-1] = 0;
			G.itemSelect = 0;
		}

		//change common flag
		if(state.Length>8 )
		{
			int commonFlag = int.Parse (state[8]);
			
			if(commonFlag > 0)
			{
				//toggle flag-off
				G.commonFlag = G.commonFlag - (G.commonFlag & commonFlag);
			}
			
			if(state.Length > 9 )
			{
				//toggle flag-on
				G.commonFlag = G.commonFlag | int.Parse (state[9]);
			}
		}
		
		if(state.Length>10 )
		{
			int itemget = 0;
			int.TryParse(state[10], out itemget);
			
			// 100 ends the stage and raises clearStage by one only when this stage is past it.
			if(itemget == 100)
			{
				if(G.stage > G.clearStage)
					G.clearStage++;
				
				G.isNextStage = true;
			}
			else if(itemget == 101)
			{
				// 101 sends play to the continue screen and resets progress, including the saved
				// stage key.
				G.isContinue = true;
				G.stage = 0;
				G.clearStage = 0;
				PlayerPrefs.DeleteKey("stage");
			}
			else if(itemget == 102)
			{
				// 102 shows an interstitial once the count raised by 103 lines reaches the server
				// value, which defaults to 5.
				int tmpCnt = 5;
				if(!int.TryParse(SylaRiaFramework.Server.GetBind("interstitial_cnt_in_playing"), out tmpCnt)) tmpCnt = 5;

				Debug.Log ( "interstitial cnt:"+SylaRiaFramework.App.cntInterstitialInPlaying+"/"+tmpCnt);
				if(tmpCnt <= SylaRiaFramework.App.cntInterstitialInPlaying)
				{					
					
					SylaRiaFramework.App.cntInterstitialInPlaying = 0;
					AD_AdMob.ins.InterstitialShow(false);
				}
			}
			else if(itemget == 103)
			{
				SylaRiaFramework.App.cntInterstitialInPlaying++;							
			}
			//item get sound
			else if( int.Parse(state[10]) != 0 )
			{
				SoundManager.Instance.PlaySE(24);
				for(int i=0;i<5;i++)
				{

					if(G.itembox[i] == 0)
					{
						G.itembox[i] = int.Parse(state[10]);
						break;
					}
				}

			}
		}

		//change animation
		string[] s = new string[6];
		// Fields 11 to 15 hold this object's new state.
		for(int i=0;i<5;i++)
		{
			if(state.Length <= 11+i)
				break;
			
			s[i] = state[11+i];
		}
		SetStateMini(s, myname);

		if(state[16] == string.Empty)
			return;

		// Field 16 names a second line, whose new state is in fields 17 to 21.
		GameObject other = GameObject.Find("line_" + int.Parse(state[16]));

		string[] ss;
		if(other)
		{
			ss = new string[6];
			for(int i=0;i<5;i++)
			{
				ss[i] = state[17+i];
			}
			GeneralObject otherObject = other.GetComponent<GeneralObject>();
			otherObject.SetStateMini(ss, int.Parse(state[16]));
		}

		//reset myself
		SetStateMini(s, myname);

		//multiple change
		if(state.Length<23)
			return;
		
		if(state[22] == string.Empty)
			return;
		
		// Field 22 counts further changes. Each takes six fields from 23 on, a line number and its
		// five-field state, so the second starts at field 29.
		int modifyStateCnt = int.Parse(state[22]);
		int baseNumber = 23;
		
		for(int i=0;i<modifyStateCnt;i++)
		{
			// load modify line number
			if(state[i * 6+baseNumber] == string.Empty)
				break;
			
			other = GameObject.Find("line_" + int.Parse(state[i * 6+baseNumber]));
			
			if(other)
			{
				ss = new string[6];
				for(int j=0;j<5;j++)
				{
					ss[j] = state[i*6+baseNumber+1+j];
				}
									
				GeneralObject otherObject = other.GetComponent<GeneralObject>();
				otherObject.SetStateMini(ss, int.Parse(state[i * 6+baseNumber]));
			}
		}
	}
	
	/// <summary>
	/// Records the zero-based image id in G.animeDB for this line. Ids of 500 and up load their
	/// sprite from resources when listed in G.localCommonID, otherwise from G.sprites. The collider
	/// is removed and, one frame later once the removal has taken effect, added back so it fits the
	/// current sprite, with each side kept at 0.07 or more.
	/// </summary>
	private IEnumerator ResetCollider(int mappingID)
	{
		mappingID--;
		debugAnimeID = mappingID;
		
		G.animeDB[myname] = mappingID;
		
		int tmp = mappingID+1;
		Destroy(gameObject.GetComponent("BoxCollider2D"));
		
		
		if(tmp >= 500)
		{
			bool isLocal = false;
			
			foreach(int id in G.localCommonID)
			{
				if(tmp == id)
				{
					isLocal = true;
					break;
				}
			}
			
			if(isLocal)
			{
				sr.sprite = Resources.Load<Sprite>("common"+tmp);
			}
			else
			{
				if(G.sprites.ContainsKey(tmp))
				{
					sr.sprite = G.sprites[tmp];
				}
			}
		}

		yield return null;
		
		if(!GetComponent<BoxCollider2D>()) gameObject.AddComponent("BoxCollider2D");	//add Collider2D
		
		//resize collider2d size
		Vector2 tmpV = GetComponent<BoxCollider2D>().size;
		float tmpx = tmpV.x;
		float tmpy = tmpV.y;
		
		if(tmpx < 0.07f)
		{
			tmpx = 0.07f;
		}
		if(tmpy < 0.07f)
		{
			tmpy = 0.07f;
		}
		
		GetComponent<BoxCollider2D>().size = new Vector2(tmpx, tmpy);	
	}		
}
