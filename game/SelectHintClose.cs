/*
 * On tap it closes its parent popup and clears G.isBackPause.
 */
using UnityEngine;

public class SelectHintClose: MonoBehaviour {

	private void HitRoutine(){

		G.isBackPause = false;

		Destroy(transform.parent.gameObject);
	}
}
