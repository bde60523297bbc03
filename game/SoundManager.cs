/*
 * The one sound player that lives across scenes: BGM clip n loops, SE clip n plays once, at the
 * volumes of SoundVolume.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	public static SoundManager Instance;

	public AudioClip[] BGM;
	public AudioClip[] SE;
	public SoundVolume volume = new SoundVolume();

	private AudioSource bgmSource;
	private AudioSource seSource;

	void Awake(){
		if(Instance != null && Instance != this){
			Destroy(gameObject);
			return;
		}
		Instance = this;
		bgmSource = gameObject.AddComponent<AudioSource>();
		seSource = gameObject.AddComponent<AudioSource>();
		DontDestroyOnLoad(gameObject);
	}

	public void PlayBGM(int n){
		Play(bgmSource, BGM, n, true, volume.BGM);
	}

	public void StopBGM(){
		bgmSource.Stop();
	}

	public void PlaySE(int n){
		Play(seSource, SE, n, false, volume.SE);
	}

	public void StopSE(){
		seSource.Stop();
	}

	private void Play(AudioSource source, AudioClip[] clips, int n, bool loop, float vol){
		if(n < 0 || n >= clips.Length || clips[n] == null) return;
		source.clip = clips[n];
		source.loop = loop;
		source.volume = volume.Mute ? 0 : vol;
		source.Play();
	}
}
