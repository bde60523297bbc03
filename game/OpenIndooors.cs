/*
 * Declares lifecycle and animation methods that all run no code.
 */
using UnityEngine;

public class OpenIndooors : MonoBehaviour {


	
	void Start () {

	}
	
	void Update () {
 	}

	void AnimationInit(){
	}

	void AnimationChange(){
	}
}
