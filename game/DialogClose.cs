/*
 * Clears the hint-answer flag, waits for the ServerManager renewal to finish, then spawns the
 * SelectHint prefab and destroys this object's parent.
 */
using UnityEngine;
using System.Collections;

public class DialogClose : MonoBehaviour {

	void HitRoutine () {

		G.isPushHintAnswer = false;
		StartCoroutine(wait());
		
	}
	
	IEnumerator wait(){
		yield return StartCoroutine(ServerManager.ins.Renew());
		Instantiate(Resources.Load("Prefabs/SelectHint"),new Vector3(0,0,-11),Quaternion.identity); 
		Destroy(transform.parent.gameObject);
	}
}
