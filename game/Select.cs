/*
 * A paged stage picker showing 20 icons per page on up to three pages. Taps are read from
 * G.JudgeHit. The prev and next buttons change the page and also advance a hidden button sequence
 * that toggles test mode. Any other hit is an icon named by its index, and an unlocked icon sets
 * G.stage and loads the Loading scene.
 */
using UnityEngine;
using SylaRiaFramework;

public class Select : MonoBehaviour {

	private Sprite[] sprites;
	public  GameObject prefab;

	private int page = 1;

	void Start () {

		if(G.playingBGM != 1){
			G.playingBGM = 1;
			
			SoundManager.Instance.StopBGM();
			SoundManager.Instance.PlayBGM(G.playingBGM);
			
		}

		sprites = Resources.LoadAll<Sprite>("stage_icon");
		
		makePage();

		SoundManager.Instance.StopSE();

		G.isIndooorsShow = true;

		// Restarts the hidden sequence on each visit.
		G.selectCnt = 0;
		
	}
	
	void Update () {
		
		if(Input.GetKey(KeyCode.Escape)) Application.LoadLevel("Title");


		
		RaycastHit2D hit = G.JudgeHit ();
		
		if (hit) {
			Debug.Log(hit.collider.gameObject.name);

			if(hit.collider.gameObject.name == "bt_prev"){
				if(page > 1) page--;

				// A prev press matches a 0 in G.selectSecret and a next press matches a 1. A wrong
				// press resets the count. The twelfth correct press in a row (count exceeding 11)
				// flips test mode and saves it under "test".
				if(G.selectSecret[G.selectCnt] == 0){
					G.selectCnt++;
					if( G.selectCnt > 11 ){
						G.selectCnt = 0;
						
						
						G.isTestMode = G.isTestMode ? false:true;
						PlayerPrefs.SetInt("test",G.isTestMode?1:0);
						
					}
				}else{
					G.selectCnt = 0;
				}


				makePage();


			}else if(hit.collider.gameObject.name == "bt_next"){
				if(page < 3) page++;

				
				if(G.selectSecret[G.selectCnt] == 1){
					G.selectCnt++;
					if( G.selectCnt > 11 ){
						G.selectCnt = 0;
						
						
						G.isTestMode = G.isTestMode ? false:true;
						PlayerPrefs.SetInt("test",G.isTestMode?1:0);

					}
				}else{
					G.selectCnt = 0;
				}


				makePage();

			}else{

				// Icon i is unlocked when i <= clearStage. Loading increments G.stage, so icon 0
				// starts stage 1.
				int icon = int.Parse(hit.collider.gameObject.name);
				if(icon > G.clearStage) return;
				
				G.stage = icon;

				App.cntGameOver = 0;
				
				Application.LoadLevel("Loading");
			}
		}
	}


	private void makePage(){


		GameObject obj;

		int px = 1;
		int py = 1;

		// Removes the previous page's icons, found by the Jewel tag, before rebuilding.
		GameObject[] gobjs = GameObject.FindGameObjectsWithTag("Jewel");
		foreach(GameObject gobj in gobjs){
			Destroy(gobj);
		}



		// Page p covers indices (p-1)*20 to p*20-1, stopping at G.MAXSTAGE (50), so page 3 shows
		// only 40 to 49.
		for(int i=(page-1)*20;i<page*20;i++){
			if(i == G.MAXSTAGE) break;

			// The grid has five columns spaced 96 apart and rows 140 apart going down. For
			// example, i=7 gives px 3 and py 2, so the icon sits at (192, -280).
			obj = Instantiate(prefab,new Vector3(96*(px-1),-140*py,-0.1f),Quaternion.identity) as GameObject;
			SpriteRenderer sr = obj.GetComponent<SpriteRenderer>();
			
			sr.sprite = sprites[i];
			
			// Locked icons are dimmed.
			if(G.clearStage < i){
				sr.color = new Color(0.2f,0.2f,0.2f);
			}

			obj.gameObject.name = ""+i;

			px++;
			if(px > 5){
				px = 1;
				py++;
			}
		}
	}

}
