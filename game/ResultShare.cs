/*
 * Builds a share message from a server template chosen by the continue flag, the result flag or
 * neither, inserting the stage number. It then passes the message, a share address and a
 * screenshot path to Intent.Share.
 */
using UnityEngine;
using System.Collections;

public class ResultShare : MonoBehaviour
{

	public GameObject indicator;
	private GameObject clone;


	IEnumerator DelayPointAdd()
	{
		yield return new WaitForSeconds( 0.5f );
	}


	void HitRoutine ()
	{
		int st = G.stage;
		// The stage is clamped to the maximum. For example, stage 52 with a MAXSTAGE of 50 shares
		// "50".
		if(st > G.MAXSTAGE) st = G.MAXSTAGE;
		string continueShare = SylaRiaFramework.Server.GetBind("continueShare");
		string clearShare = SylaRiaFramework.Server.GetBind("clearShare");
		string purchaseShare = SylaRiaFramework.Server.GetBind("sharePurchaseMes");
		string message = string.Empty;

		// The continue flag is checked first, so it wins when both flags are set.
		if(G.isContinue) {
			message = continueShare.Replace("%stage",st + string.Empty);
		}else if(G.isResult) {
			message = clearShare.Replace("%stage",st + string.Empty);
		}else{
			message = purchaseShare.Replace("%stage",st + string.Empty);
		}
		
		// The screenshot path is persistentDataPath + "/common" + screenshotID + ".png". The last
		// argument passes the same path behind a message-image scheme prefix.
		Intent.Share( message, SylaRiaFramework.Server.GetBind("shareURL") ,Application.persistentDataPath + "/common" + G.screenshotID + ".png", SylaRiaFramework.Server.GetBind("shareURL"), "line://msg/image/" + Application.persistentDataPath + "/common" + G.screenshotID + ".png");
		StartCoroutine(DelayPointAdd());
	}
	
}
