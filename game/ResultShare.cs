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
		string dir = string.Empty;
		int st = G.stage;
		if(st > G.MAXSTAGE) st = G.MAXSTAGE;
		string r = SylaRiaFramework.Server.GetBind("continueShare");
		string l = SylaRiaFramework.Server.GetBind("clearShare");
		string l2 = SylaRiaFramework.Server.GetBind("sharePurchaseMes");
		string l3 = string.Empty;

		if(G.isContinue) {
			l3 = r.Replace("%stage",st + string.Empty);
		}else if(G.isResult) {
			l3 = l.Replace("%stage",st + string.Empty);
		}else{
			l3 = l2.Replace("%stage",st + string.Empty);
		}
		
		Intent.Share( l3, SylaRiaFramework.Server.GetBind("shareURL") ,Application.persistentDataPath + "/common" + G.screenshotID + ".png", SylaRiaFramework.Server.GetBind("shareURL"), "line://msg/image/" + Application.persistentDataPath + "/common" + G.screenshotID + ".png");
		StartCoroutine(DelayPointAdd());
	}
	
}
