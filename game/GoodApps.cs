/*
 * Opens an app list page when hit. The address is the same whether or not test mode is on.
 */
using UnityEngine;

public class GoodApps : MonoBehaviour {
	
	void Start () {
	
	}
	
	void Update () {
	
	}

	void HitRoutine()
	{
		if( G.isTestMode ){
			Application.OpenURL("http://app-list.example/app_link/app_list1.php");
		}else{
			Application.OpenURL("http://app-list.example/app_link/app_list1.php");
		}
	}
}
