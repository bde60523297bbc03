/*
 * Attaches a component whose Start and Update methods run no code.
 */
using UnityEngine;

public class ButtonPrev : MonoBehaviour
{
	void Start ()
	{
	}
	
	void Update ()
	{
	
	}
}
