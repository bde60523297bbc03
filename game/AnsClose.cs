/*
 * On creation it fills in the current stage's answer text and marks the answer and hint as shown.
 * When closed, it clears the pause and press locks.
 */
using UnityEngine;

public class AnsClose : MonoBehaviour 
{
	void Start()
	{
		G.isShowAnswer = true;
		G.isHint = true;
		if( G.isJapanese ){
		// Backslashes in the stored text become line breaks. G.stage indexes the array directly,
		// so it must lie within its bounds.
		GameObject.Find("AnswerText").GetComponent<UnityEngine.UI.Text>().text = G.answerText[G.stage].Replace( @"\", "\n" );
		}else{
		GameObject.Find("AnswerText").GetComponent<UnityEngine.UI.Text>().text = G.answerText2[G.stage].Replace( @"\", "\n" );
		}
	}

	void HitRoutine()
	{
		G.isBackPause = false;
		G.isShowAnswer = false;
		G.isPushHintAnswer = false;
		Destroy(transform.parent.gameObject);
	}
}
