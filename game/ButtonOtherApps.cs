/*
 * Opens a fixed app list page in the browser when hit.
 */
using UnityEngine;

public class ButtonOtherApps : MonoBehaviour {
	
	void Update () {
	
	}

	public void HitRoutine()
	{
		Application.OpenURL("http://app-list.example/app_link/app_list1.php");
	}
}
