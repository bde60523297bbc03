/*
 * A hit opens the app list page only when the server bind admode equals "0"; other values do
 * nothing. The two wall ad callbacks run no code.
 */
using UnityEngine;

public class InDooors : MonoBehaviour {
	

	
	void Start () {
	
	}
	
	void Update () {

 	}
	
	void HitRoutine()
	{
		if( SylaRiaFramework.Server.GetBind( "admode" ) == "0" ){
			Application.OpenURL("http://app-list.example/app_link/app_list1.php");
		}else{
		}
	}

 
	void AdfurikunWallAdClose()
	{
		 
	}


	void AdfurikunWallAdNotDisplayed()
	{

	}
}
