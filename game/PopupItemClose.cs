/*
 * Destroys the spawned PopupItem clone, found by name, when hit.
 */
using UnityEngine;

public class PopupItemClose : MonoBehaviour {
	
	void HitRoutine () {
		Destroy(GameObject.Find("PopupItem(Clone)"));
	}
}
