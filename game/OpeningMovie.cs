/*
 * An intro slideshow where each tap advances through three sprites. It starts at index 0 for
 * Japanese or at index 3 otherwise, then calls MakeObject on the main camera and sets
 * G.isGameStart.
 */
using UnityEngine;

public class OpeningMovie : MonoBehaviour {

	public  Sprite[] sprites;
	private float time = 0;
	private SpriteRenderer sr;

	private int cnt = 0;
	private int maxcnt = 0;


	private int based = 0;

	void Start () {

		if(G.isJapanese){
			based = 0;
		}else{
			based = 3;
		}
		
		sr = GetComponent<SpriteRenderer>();
		sr.sprite = sprites[based];

		maxcnt = 3; 
		cnt = based;
	}
	
	public void HitRoutine(){
		
		cnt++;

		
		// For non-Japanese play, cnt goes 4, then 5, then 6 >= 6 ends the slideshow, so sprites 3
		// to 5 are shown and the array needs at least six entries.
		if(cnt >= maxcnt + based){
			
			GameObject.Find("Main Camera").SendMessage("MakeObject");
			
			G.isGameStart = true;

			Destroy(gameObject);

		}else{
			sr.sprite = sprites[cnt];

		}

		
		
	}
}
