/*
 * Plays a slideshow in which each sprite stays for its interval entry or until a hit skips ahead.
 * After the last sprite, the close object is activated.
 */
using UnityEngine;

public class EndhingMovie : MonoBehaviour
{
	public Sprite[] sprites;
	public float[] interval;
	public GameObject close;

	private float time;

	private SpriteRenderer sr;
	private int cnt;
	private int maxcnt;

	// Use this for initialization
	void Start ()
	{
		sr = GetComponent<SpriteRenderer>();
		sr.sprite = sprites[0];

		maxcnt = sprites.Length;
		cnt = 0;
	}

	void Update ()
	{
		// Once cnt reaches the end, every frame activates close and stops advancing.
		if (cnt >= maxcnt) {
			close.SetActive( true );
			return;
		}
		time += Time.deltaTime;
		// The interval array needs at least as many entries as sprites. For example, interval[0] =
		// 2 shows the first sprite for about two seconds.
		if (time > interval[cnt]) {
			time = 0;
			cnt++;
			if (cnt >= maxcnt) {
				return;
			}
			sr.sprite = sprites[cnt];
		}
	}

	public void HitRoutine()
	{
		// A hit on the last sprite pushes cnt to maxcnt, so the next Update activates close.
		cnt++;
		if (cnt >= maxcnt) {
			return;
		}
		time = 0;
		sr.sprite = sprites[cnt];
	}

}
