/*
 * A hit switches the language flag to Japanese. Each frame, the button dims itself to 30% alpha
 * while English is active.
 */
using UnityEngine;

public class ButtonJapanese : MonoBehaviour {
	
	void Update () {
		if(G.isJapanese ){
			GetComponent<SpriteRenderer>().color = new Color(1,1,1,1);
		}else{
			GetComponent<SpriteRenderer>().color = new Color(1,1,1,0.3f);
		}
	}
	
	void HitRoutine(){
		G.isJapanese = true;
	}
}
