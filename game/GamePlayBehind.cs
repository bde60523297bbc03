/*
 * Hides the children tagged StageButton at start and shows them again once G.isGameStart becomes
 * true.
 */
using UnityEngine;

public class GamePlayBehind : MonoBehaviour
{

    void Start()
    {
		foreach (Transform child in transform)
		{
			if(child.tag == "StageButton")
				child.gameObject.SetActive(false);
		}
    }

	// Update is called once per frame
	void Update () {
	
		if(G.isGameStart)
		{
			foreach (Transform child in transform)
			{
				if(child.tag == "StageButton")
				child.gameObject.SetActive(true);
			}
		}
	}
}
