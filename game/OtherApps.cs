/*
 * A hit opens the app list page and flashes the pressed sprite for 0.2 seconds. Hits are ignored
 * while paused, showing a result or continuing.
 */
using UnityEngine;
using System.Collections;

public class OtherApps : MonoBehaviour {
	
	SpriteRenderer sr;
	public Sprite[] sp = new Sprite[2];
	
	void Start () {
		sr = GetComponent<SpriteRenderer>();
	}
	
	void Update () {

	}

	void HitRoutine()
	{
		if(G.isBackPause || G.isResult || G.isContinue) return;
		StartCoroutine(wait());
		// The browser is opened right after the coroutine starts, so the sprite swaps back only
		// after the 0.2-second wait.
		Application.OpenURL("http://app-list.example/app_link/app_list1.php");
	}
	
	IEnumerator wait(){
		
		sr.sprite = sp[1];
		yield return new WaitForSeconds(0.2f);
		sr.sprite = sp[0];
		
	}
}
