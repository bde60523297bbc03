/*
 * Runs once at launch to set up global state, then removes itself. It shows a loading indicator
 * for 5 seconds, spawns the ad prefabs and fixes the frame rate at 30. The cleared stage comes
 * from the server value, else from saved preferences, else 0, which is then saved.
 */
using UnityEngine;

public class Initialize : MonoBehaviour {
	
	public GameObject[] AdPrefab;
	public bool isAndroid;
	public bool isUnlockHint;
	
	private int clearStage;

	public GameObject indicator;
	private GameObject clone;

	void Awake(){
		
		//Show indicator at first screen
		clone = Instantiate(indicator) as GameObject;
		Destroy(clone, 5f);
		
		Debug.Log ( "Zenralio:2014/08/01 20:56:04:First Init" );
		
		G.isTitleInit = true;
		G.isUnlockHint = isUnlockHint;
		G.isAndroidAd = isAndroid;
		
		G.isAndroidAd = true;		//debug
		G.initFinishedPrefab = 0;
		
		//Instantiate prefab for ad
		for(int i=0;i<AdPrefab.Length;i++)
			Instantiate(AdPrefab[i], new Vector3(0, 0, 0), Quaternion.identity);
		
		// vSync must be off for targetFrameRate to take effect.
		QualitySettings.vSyncCount = 0;
		Application.targetFrameRate = 30;
		
		Debug.Log ( AdPrefab.Length );
		
		//Load clear stage		
		if(!int.TryParse (  SylaRiaFramework.Server.GetBind("clearstage"), out clearStage)) clearStage = -1;
		Debug.Log ( "**********************" );
		Debug.Log ( clearStage );
		// A server value of -1, or one that can't be read, falls back to the saved stage.
		if(clearStage > -1)
		{
			//from server
			G.clearStage = clearStage;
		}
		else if (PlayerPrefs.HasKey("stage"))
        {
            G.clearStage = PlayerPrefs.GetInt("stage");
        }
        else
        {
            G.clearStage = 0;
            PlayerPrefs.SetInt("stage", G.clearStage);
        }

		Debug.Log ( "Zenralio:2014/08/01 20:56:04:Second Init" );
		
		G.playingBGM= 0;
		
		Debug.Log ( "Zenralio:2014/08/02 18:46:20:All Init Completed" );
		
		G.isPushHintAnswer = false;		
		G.isTitleInit = true;
		
		// Removes only this component; the object and the spawned ad prefabs remain.
		Destroy(this);
	}
}
