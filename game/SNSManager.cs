/*
 * Acts as a persistent singleton that receives the result status of a social post. On "OK" it asks
 * ServerManager.limitCallShare whether a share reward is still allowed. If the pending isPostBoost
 * flag is set, it grants the server-bound "shareChip" amount through DialogManager, with a
 * Japanese or English message, and then clears the flag. Every other status clears the flag and
 * grants nothing.
 */
using UnityEngine;

public class SNSManager : MonoBehaviour {

	public static SNSManager instance = null;

	/// <summary>
	/// Only the first instance registers itself; later copies destroy their own GameObject before
	/// touching instance, and the survivor persists across scene loads.
	/// </summary>
	void Awake(){
		if( instance != null ){
			Destroy( gameObject );
			return;
		}
		instance = this;
		DontDestroyOnLoad(gameObject);
	}
	
	/// <summary>
	/// The status must match "OK" or "Cancel" exactly; any other text takes the not-found branch.
	/// On "OK", isPostBoost is cleared only inside the callback, so it stays set if the limit check
	/// answers false or never calls back.
	/// </summary>
	public void OnPostFacebook(string status)
	{
		if(status == "OK")
		{
			StartCoroutine( ServerManager.ins.limitCallShare( delegate(bool resLimitCallShare){
				if( resLimitCallShare )
				{
					Debug.Log("OnPostFacebook OK boost:"+ SylaRiaFramework.App.isPostBoost );
					if( SylaRiaFramework.App.isPostBoost )
					{
						// int.Parse throws if the bound "shareChip" value is not an integer, and
						// then no chips are added.
						int addChip = int.Parse( SylaRiaFramework.Server.GetBind( "shareChip" ) );
						if (G.isJapanese) {
							DialogManager.Instance.AddChip ( addChip, addChip + "コイン獲得！" );
						} else {
							DialogManager.Instance.AddChip(addChip, addChip + " coin get!");
						}
						SylaRiaFramework.App.isPostBoost = false;
					}
				}
			}));
		}
		else if(status == "Cancel")
		{
			SylaRiaFramework.App.isPostBoost = false;
			Debug.Log("OnPostFacebook Cancel");
		}else{
			SylaRiaFramework.App.isPostBoost = false;
			Debug.Log("OnPostFacebook NotFound");
		}
	}
	
	/// <summary>
	/// Follows the same steps as OnPostFacebook and differs only in its log text.
	/// </summary>
	public void OnPostTwitter(string status)
	{
		if(status == "OK")
		{
			StartCoroutine( ServerManager.ins.limitCallShare( delegate(bool resLimitCallShare){
				if( resLimitCallShare )
				{
					Debug.Log("OnPostTwitter OK boost:"+ SylaRiaFramework.App.isPostBoost );
					if( SylaRiaFramework.App.isPostBoost )
					{
						int addChip = int.Parse( SylaRiaFramework.Server.GetBind( "shareChip" ) );
						if (G.isJapanese) {
							DialogManager.Instance.AddChip ( addChip, addChip + "コイン獲得！" );
						} else {
							DialogManager.Instance.AddChip(addChip, addChip + " coin get!");
						}
						SylaRiaFramework.App.isPostBoost = false;
					}
				}
			}));
		}
		else if(status == "Cancel")
		{
			SylaRiaFramework.App.isPostBoost = false;
			Debug.Log("OnPostTwitter Cancel");
		}else{
			SylaRiaFramework.App.isPostBoost = false;
			Debug.Log("OnPostTwitter NotFound");
		}
	}
}
