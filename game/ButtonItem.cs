/*
 * Button for item slot 1. It stays hidden until the game starts, and a hit toggles the selection
 * unless paused.
 */
using UnityEngine;

public class ButtonItem : MonoBehaviour {
	public GameObject pop;

	void Start () {
		renderer.enabled = false;
	}
	void Update () {
	
	if(G.isGameStart){
		renderer.enabled = true;
	}
	}

	void HitRoutine()

	{
		
		if(G.isBackPause) return;
		SoundManager.Instance.PlaySE( 46 );

		// If another slot (or none) is selected, the selection moves to 1. Hitting again while 1
		// is selected resets it to 0.
		if(G.itemSelect != 1){
			G.itemSelect = 1;
		}else{
			G.itemSelect = 0;
		}
	}	
}
