/*
 * Shows the selected item's sprite, then resets the selection to 0. For example, itemSelect 2
 * loads "common561".
 */
using UnityEngine;

public class PopupItemShow : MonoBehaviour {

	public int[] popItem = {0,608,561,631,630,624};

	void Start(){
		GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("common" + popItem[G.itemSelect]);
		G.itemSelect = 0;
	}

}
