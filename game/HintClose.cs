/*
 * On creation it fills in the current stage's hint text and marks the hint as shown. When closed,
 * it clears the hint, pause and press flags.
 */
using UnityEngine;

public class HintClose : MonoBehaviour {
	
	void Start () {
		G.isShowHint = true;
		if( G.isJapanese ){
		// Backslashes in the stored text become line breaks. G.stage must be a valid index into
		// the hint arrays.
		GameObject.Find("HintText").GetComponent<UnityEngine.UI.Text>().text = G.hintText[G.stage].Replace( @"\", "\n" );
		}else{
		GameObject.Find("HintText").GetComponent<UnityEngine.UI.Text>().text = G.hintText2[G.stage].Replace( @"\", "\n" );
		}
	}
	
	void Update () {
	
	}

	void HitRoutine()
	{
		G.isShowHint = false;
		G.isBackPause = false;
		G.isPushHintAnswer = false;
		Destroy(transform.parent.gameObject);
	}
}
