/*
 * Shows the user's chip count once the game has started and blanks it otherwise. A negative count
 * leaves the last shown text in place.
 */
using UnityEngine;

public class ChipDisplay : MonoBehaviour {

	TextMesh tm;

	void Start () {
		tm = GetComponent<TextMesh>();
	}
	void Update () {
		if(G.isGameStart){
			if(SylaRiaFramework.User.chip >= 0){
				tm.text = "" + SylaRiaFramework.User.chip;
			} 
		}else{
			tm.text = string.Empty;
		}
	}
}
