/*
 * The title screen. It starts BGM 1 unless isTitleMute is set, clears shared flags, shows an
 * interstitial after a server-set number of visits, and forwards taps to the hit object's
 * HitRoutine.
 */
using UnityEngine;
using SylaRiaFramework;

public class Title : MonoBehaviour {

	//広告用
	static int adCount = 1;
	public bool isTitleMute = false;


	private void Start () {
		SoundManager.Instance.StopSE();
		if(G.playingBGM != 1){
			SoundManager.Instance.StopBGM();
			if(!isTitleMute){
				G.playingBGM = 1;	
				
				SoundManager.Instance.PlayBGM(G.playingBGM);
			}
		}

		G.isDestroyTitle = false;
		G.isIndooorsShow = false;

		
		//広告 戻る押下後、一定回数押され、Titleが表示された場合に表示
		adCount ++;
		int wadCount = 2;
		// A bind that does not parse keeps the default of 2.
		if(!int.TryParse(Server.GetBind("interstitial_cnt_at_back_title"),out wadCount)) wadCount = 2;
		// adCount is static and so counts across scene loads. Resetting it to 0 here means, with
		// the default of 2, the ad shows on every second visit.
		if(adCount >= wadCount){ 
			if(AD_AdMob.ins == null) return;
			AD_AdMob.ins.InterstitialShow(false);
			adCount = 0;
		}
	}

	
	private void Update () {
		if(Input.GetKey(KeyCode.Escape)){
			
			Debug.Log("---- 終了 ----");
			if(AD_AdMob.ins != null) AD_AdMob.ins.InterstitialShow(true);
		}
		// Skips tap handling for one frame after the flag is raised.
		if(G.isDestroyTitle){
			G.isDestroyTitle = false;
			return;
		}
		
		if(G.TouchBegan()){
			RaycastHit2D hit = G.JudgeHit();
			if(hit){
				hit.collider.gameObject.SendMessage("HitRoutine");
			}
		}	
	}

}
