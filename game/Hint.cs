/*
 * Hint button: a hit sets the pause flag, clears the press lock and spawns the hint selector. For
 * type 0, it also flashes the pressed sprite for half a second.
 */
using UnityEngine;
using System.Collections;

public class Hint : MonoBehaviour
{
	public static int reviewPopup = 0;
	public int type;
	SpriteRenderer sr;
	public Sprite[] sp = new Sprite[2];

	void Start () {
		if(type == 0){
			sr = GetComponent<SpriteRenderer>();
			sr.sprite = sp[0];
		}
	}
  	
	IEnumerator DelayPointAdd()
	{
		yield return new WaitForSeconds( 1 );
		// The reviewPoint bind value is parsed with int.Parse, which throws if the value is not
		// numeric.
		DialogManager.Instance.AddChip(int.Parse( SylaRiaFramework.Server.GetBind( "reviewPoint" ) ), "レビューありがとう！" );
	}
	void HitRoutine()
	{
		G.isBackPause = true;
		G.isPushHintAnswer = false;
		Instantiate(Resources.Load("Prefabs/SelectHint"),new Vector3(0,0,-11),Quaternion.identity);
		if(type == 0){
			// sr is set in Start only for type 0, which is why the flash runs only for that type.
			StartCoroutine(wait());
		}

	}

	IEnumerator wait(){

		sr.sprite = sp[1];
		yield return new WaitForSeconds(0.5f);
		sr.sprite = sp[0];

	}
}
