/*
 * In test mode it removes itself at start. Otherwise a tap replaces its parent with a SelectFree
 * prefab placed in front at z -11.
 */
using UnityEngine;

public class NextFree : MonoBehaviour {

	// Use this for initialization
	void Start () {
	if(G.isTestMode) Destroy(gameObject);	
	}

	private void HitRoutine(){
		GameObject obj = Instantiate(Resources.Load("Prefabs/SelectFree")) as GameObject; 

		obj.transform.position = new Vector3(0f,0f,-11f);


		Destroy(transform.parent.gameObject);
	}
}
