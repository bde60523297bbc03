/*
 * Closes the explanation page. On stage 1 it spawns the exp prefab in its place; on other stages
 * it marks the explanation as done.
 */
using UnityEngine;

public class AnsCloseEx : MonoBehaviour
{
	public GameObject exp;

	void Start () {
	
	}
	
	void Update () {
	
	}

	void HitRoutine()
	{
		G.isBackPause = false;
		G.isExplain = false;

		if(G.stage == 1){
			Instantiate(exp,new Vector3(0,0,-9.5f),Quaternion.identity);
		}else{
			G.isExplained = true;
		}

		// The page is found by the name Unity gives a spawned clone, not through this object's
		// parent.
		Destroy (GameObject.Find("ExPage(Clone)"));
	}
}
