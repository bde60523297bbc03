/*
 * A hit spends 10 chips on the server and waits for a result. It then opens either the answer
 * prefab or a fallback and closes its own dialog.
 */
using UnityEngine;
using System.Collections;

public class Answer : MonoBehaviour
{

	string[] list = {
		"ShowAnswer",
		"SelectFree",
		"SelectPurchase",
		"SelectPurchaseF",
		"SelectFreeAndroid"
	};

	void HitRoutine ()
	{
		// The lock stays set until a close handler clears it, so hits while a request is pending
		// are ignored.
		if (G.isPushHintAnswer) {
			return;
		}
		G.isPushHintAnswer = true;
		StartCoroutine(wait());

	}
	
	IEnumerator wait ()
	{
		yield return StartCoroutine(TestServer.ins.SubChip (10));

		while(TestServer.ins.Res == 0) yield return null;

		int tmp = 0;
		// A result of 1 picks index 4, SelectFreeAndroid. Any other nonzero result picks index 0,
		// ShowAnswer.
		if(TestServer.ins.Res == 1) tmp = 4;

		Instantiate (Resources.Load ("Prefabs/" + list[tmp]), new Vector3 (0, 0, -40), Quaternion.identity);
		Destroy (transform.parent.gameObject);
	}
}
