/*
 * Shows the game-over count during play and empty text otherwise. The TextMesh is fetched lazily
 * on the first Update.
 */
using UnityEngine;

public class GameOverCntDisplay : MonoBehaviour {

	TextMesh tm;
	void Init(){
		if(tm == null) tm = GetComponent<TextMesh>();
	}
	void Update () {
		Init ();
		if(G.isGameStart){
			tm.text = "" + SylaRiaFramework.App.cntGameOver;
		}else{
			tm.text = string.Empty;
		}
	}
}
