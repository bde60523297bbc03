/*
 * A hit opens an offer wall and shows an indicator for three seconds. The shared G.isTapjoyShowing
 * flag blocks repeat hits until the coroutine clears it.
 */
using UnityEngine;
using System.Collections;

public class AdWall : MonoBehaviour 
{

	public GameObject indicator;
	private GameObject clone;

	void Start () {
		if(G.isTestMode){
			Destroy(gameObject);
		}
	}

	void HitRoutine () {
	
		if(G.isTapjoyShowing) return;

		if(G.isTestMode){
			return;
		}

		StartCoroutine(wait());
	}

	IEnumerator wait(){

		// The flag is set before the wall opens, so a second hit during the three-second window
		// returns early at the check in HitRoutine.
		G.isTapjoyShowing = true;
		clone = Instantiate(indicator,new Vector3(0,0,-10),Quaternion.identity)as GameObject;
		Destroy(clone,3);
		CAReward.OpenWall();

		yield return new WaitForSeconds(3);
		G.isTapjoyShowing = false;
	}
}
