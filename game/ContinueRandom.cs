/*
 * Picks one of four backgrounds, each with a matching sound, at random. Stage 37 always uses the
 * third pair.
 */
using UnityEngine;

public class ContinueRandom : MonoBehaviour {

	public Sprite[] bg;

	void Start () {
	
		// The int form of Random.Range excludes its upper bound, so r is 0 to 3 and bg needs four
		// sprites.
		int r = Random.Range(0,4);

		if(G.stage == 37 ){
			r = 2;
		}

		SoundManager.Instance.StopSE();
		int[] se = {34,38,22,36};
		SoundManager.Instance.PlaySE( se[r] );
		GetComponent<SpriteRenderer>().sprite = bg[r];
	}

}
