/*
 * A hit flags the title for destruction and loads the Select scene. Hits are ignored while the ad
 * flag is set.
 */
using UnityEngine;
 
public class ButtonLoadGame : MonoBehaviour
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
		G.isDestroyTitle = true;
		Application.LoadLevel( "Select" );
	}
}
