/*
 * Asks whether to renew coins. The dialog callback starts the server renew only when the result is
 * false.
 */
using UnityEngine;

public class PopupHint : MonoBehaviour {
	
	void HitRoutine()
	{
		if(G.isBackPause || G.isResult || G.isContinue) return;
		Wait();
	}
	
	void Wait()
	{
		int selected = 0;
		DialogManager.Instance.SetLabel( "no", "yes", "close" );
		DialogManager.Instance.ShowSelectDialog( "Is renewal of an coin carried out?\nコインを更新しますか？", 
		                                        (isRes) => { 
			if( isRes ){
				selected = 1;
			}else{
				selected = 2;
				// The renew runs as a coroutine on this component, so it stops if this object is
				// destroyed before it finishes.
				StartCoroutine(ServerManager.ins.Renew());
			}            
		} );
		
	}
}
