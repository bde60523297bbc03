/*
 * A hit restarts from stage 0 with the game-over count reset, then loads the Loading scene. Hits
 * are ignored while the ad flag is set.
 */
using UnityEngine;

public class ButtonNewGame : MonoBehaviour
{
	void Start ()
	{
	}
	
	void Update ()
	{
	}

	public void HitRoutine ()
	{

		if(G.isAdmobShowing) return;
		G.stage = 0;
		G.isDestroyTitle = true;
		SylaRiaFramework.App.cntGameOver = 0;
		Application.LoadLevel( "Loading" );
	}
}
