/*
 * Draws an always-present label showing used heap against total system memory.
 */
using UnityEngine;

public class MemManager : MonoBehaviour {
	private static bool isInstance = false;

	public GUISkin skin;
	void Awake()
	{
		DontDestroyOnLoad(gameObject);	
	}
	
	/// <summary>
	/// Only the first instance survives, and later copies destroy themselves.
	/// </summary>
	void Start()	{
		if (isInstance) 
		{
			Destroy(gameObject);
			return;
		} 

		isInstance = true;	
	}
	
	void OnGUI(){

		GUI.skin = skin;
		// usedHeapSize is in bytes, so dividing by 1048576 gives whole MB.
		GUI.Label(new Rect(0, 0, Screen.width, 60), Profiler.usedHeapSize / 1048576 + " / " + UnityEngine.SystemInfo.systemMemorySize + " MB");
	}
}
