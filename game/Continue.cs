/*
 * Returns to the Title scene when hit.
 */
using UnityEngine;

public class Continue : MonoBehaviour
{
	void Start ()
	{
	}
	
	void Update ()
	{
	}

	void HitRoutine()
	{
		Application.LoadLevel("Title");
	}

}
