/*
 * Clears the pause flag and destroys this object when hit.
 */
using UnityEngine;

public class explain : MonoBehaviour {
	
	void Start () {
	}

	void Update () {
	}

	void HitRoutine()
	{	
		G.isBackPause = false;
		Destroy(gameObject);
	}
}
