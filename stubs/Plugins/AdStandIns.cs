// Stand-ins for the ad, offer-wall and analytics SDKs: they log each call and let the game go on.
// Nothing is shown and nothing pays. The SDK objects that ServerManager activates in turn go on
// with the chain when they start.
using UnityEngine;

public class AD_AdMob : MonoBehaviour {
	public static AD_AdMob ins;

	void Start(){
		ins = this;
		ServerManager.ins.Next();
	}

	public void InterstitialShow(bool exit){
		Debug.Log("ad: interstitial" + (exit ? " (exit)" : ""));
		if(exit) Application.Quit();
	}
}

public class AD_CARewardCampaign : MonoBehaviour {
	public static AD_CARewardCampaign ins;

	void Start(){
		ins = this;
		ServerManager.ins.Next();
	}

	public void NotifyPid(string pid, string cpi){
		Debug.Log("ad: CA reward notify " + pid + " " + cpi);
	}
}

public class CAReward {
	public static void OpenWall(){
		Debug.Log("ad: CA reward offer wall");
	}
}

// Sits on the TapjoyPluginPrefab object, which the SDK keeps by that name across scenes.
public class TapjoyLib : MonoBehaviour {
	public static TapjoyLib instance;

	void Awake(){
		instance = this;
		name = "TapjoyPluginPrefab";
		DontDestroyOnLoad(gameObject);
	}

	public void NotifyPid(string id){
		Debug.Log("ad: tapjoy notify " + id);
	}

	//獲得ポイント (スタンドインでは常に0)
	public void GetTapPoints(){
		G.stockTapPoints = 0;
	}

	void GetShowOffers(){
		Debug.Log("ad: tapjoy offers");
	}
}

namespace IgaworksUnityAOS {
	public class IgaworksUnityPluginAOS : MonoBehaviour {
		void Start(){
			ServerManager.ins.Next();
		}

		public static void InitPlugin(){
			Debug.Log("analytics: init");
		}

		public class Common {
			public static void startApplication(){
				Debug.Log("analytics: start application");
			}

			public static void startSession(){
				Debug.Log("analytics: start session");
			}
		}
	}
}
