/*
 * Returns to the Title scene when hit.
 */
using UnityEngine;

public class ToTitle : MonoBehaviour {
	
	void Start () {
	}
	void Update () {
	}
	
	void HitRoutine()
	{	
		Application.LoadLevel("Title");
	}
}
