/*
 * A component with no initialization or per-frame behaviour.
 */
using UnityEngine;

public class Localization : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
