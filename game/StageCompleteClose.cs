/*
 * Returns to the Title scene when hit.
 */
using UnityEngine;

public class StageCompleteClose : MonoBehaviour {

	void HitRoutine()
	{
		Application.LoadLevel("Title");
	}
}
