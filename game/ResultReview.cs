/*
 * Opens the review address taken from the server bind reviewURL. Hits are ignored while the ad
 * flag is set.
 */
using UnityEngine;

public class ResultReview : MonoBehaviour
{
	void HitRoutine ()
	{
		if(G.isAdmobShowing) return;
		Application.OpenURL(SylaRiaFramework.Server.GetBind("reviewURL"));
	}
}
