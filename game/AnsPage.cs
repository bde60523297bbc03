/*
 * Marks the answer and hint as shown. It loads the sprite named "stage" plus the stage number,
 * e.g. "stage3" for stage 3.
 */
using UnityEngine;

public class AnsPage : MonoBehaviour
{
	public GameObject ans;

	void Start ()
	{
		G.isShowAnswer = true;
		G.isHint = true;
		ans.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("stage" + G.stage);
	}

	void Update ()
	{
	
	}

	void HitRoutine ()
	{
	}
}
