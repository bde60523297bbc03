/*
 * Removes its object after 5 seconds and sets its z half a unit past the main camera's.
 */
using UnityEngine;

public class IndicatorAutoDestroy : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Destroy(gameObject, 5f);
		
		Vector3 v = transform.position;
		v.z = Camera.main.transform.position.z + 0.5f;
		transform.position = v;
	}
}
