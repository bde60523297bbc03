/*
 * Its HitRoutine runs no code, so a hit on this object does nothing here.
 */
using UnityEngine;

public class BackFilter : MonoBehaviour {
	
	void HitRoutine()
	{
	
	}
}
