/*
 * On tap it posts to Twitter with the share message, the share URL and the last downloaded stage
 * image. The stage number is capped at G.MAXSTAGE and substituted for %stage.
 */
using UnityEngine;
using SylaRiaFramework;

public class OnTwitter : MonoBehaviour {
	private void HitRoutine(){

		int pstage = G.stage;
		if(pstage > G.MAXSTAGE) pstage = G.MAXSTAGE;

		App.isPostBoost = true;

		Intent.OnPostToTwitter(Server.GetBind("sharePurchaseMes").Replace("%stage",""+pstage),Server.GetBind("shareURL"),Application.persistentDataPath + "/common" + G.screenshotID +".png");
	}
}
