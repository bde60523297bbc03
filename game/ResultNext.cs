/*
 * Leaves the result screen for the Loading scene with the game-over count reset. Hits are ignored
 * while the ad flag is set.
 */
using UnityEngine;

public class ResultNext : MonoBehaviour
{
	void Start ()
	{
	}
	
	void Update ()
	{
	
	}
	
	void HitRoutine ()
	{
		if(G.isAdmobShowing) return;
		G.isResult = true;
		SylaRiaFramework.App.cntGameOver = 0;
		Application.LoadLevel("Loading");
	}
}
