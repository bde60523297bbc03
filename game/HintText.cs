/*
 * Marks the hint as shown at start and stays hidden until the game starts. A hit clears the hint,
 * pause and press flags and then destroys the object.
 */
using UnityEngine;

public class HintText : MonoBehaviour
{
	public GUISkin skin;
	void Start () {
		G.isShowHint = true;
		renderer.enabled = false;
	}
	void Update () {
	
		if(G.isGameStart){
			renderer.enabled = true;
		}
	}

	void HitRoutine()
	{
		G.isShowHint = false;
		G.isBackPause = false;
		G.isPushHintAnswer = false;
		Destroy( gameObject );
	}
}
