/*
 * A hit returns to the Title scene, ignored while paused, showing a result or continuing. Every
 * frame, Update resets the sprite to the normal one.
 */
using UnityEngine;
using System.Collections;

public class StageSelect : MonoBehaviour {
	
	
 	SpriteRenderer sr;
 	public Sprite[] sp = new Sprite[2];
	
	// Use this for initialization
	void Start () {
		// sr must be assigned here before Update reads it in the first frame.
		sr = GetComponent<SpriteRenderer>();
	}
	
	// Update is called once per frame
	void Update () {

		sr.sprite = sp[0];
 
	}
	
	void HitRoutine()
	{
		if(G.isBackPause || G.isResult || G.isContinue) return;
		StartCoroutine(wait());
		Application.LoadLevel("Title");
 	
	}
	
	IEnumerator wait(){
		
		sr.sprite = sp[1];
		yield return new WaitForSeconds(0.2f);
		sr.sprite = sp[0];
		
	}
}
