/*
 * A gauge animation that preloads eight sprites. Every 1.875 s, while not paused, it shows the
 * next one starting from index 1, and it stops after index 7.
 */
using UnityEngine;

public class TransGage : MonoBehaviour {
	

	private float timer = 0;
	
	private SpriteRenderer sr;

	private bool isChanged = false;

	private int animCnt = 1;

	private Sprite[] anim = new Sprite[8];
	
	void Start () {

		timer = 0;
		
		animCnt = 1;

		isChanged = false;

		anim[0] = Resources.Load<Sprite>("common720");
		anim[1] = Resources.Load<Sprite>("common719");
		anim[2] = Resources.Load<Sprite>("common718");
		anim[3] = Resources.Load<Sprite>("common717");
		anim[4] = Resources.Load<Sprite>("common716");
		anim[5] = Resources.Load<Sprite>("common715");
		anim[6] = Resources.Load<Sprite>("common722");
		anim[7] = Resources.Load<Sprite>("common721");

		sr = GetComponent<SpriteRenderer>();

	}

	void Update () {
		
		// While paused, the timer does not advance.
		if(G.isBackPause) return; 
		
		if(isChanged) return;


		timer += Time.deltaTime; 
		
		// Resetting the timer to 0 drops any overshoot. The seven changes take at least 7 * 1.875
		// = 13.125 s.
		if(timer > 1.875f){
			timer = 0;
			sr.sprite = anim[animCnt];
			animCnt++;
			if(animCnt >= anim.Length) isChanged = true;
		}
	}
	
}
