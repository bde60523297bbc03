/*
 * Serializable mute flag and BGM, voice and SE volumes. Init resets them to full volume, unmuted.
 */
using UnityEngine;

[System.Serializable]
public class SoundVolume
{
	public bool Mute = false;
	public float BGM = 1f;
	public float Voice = 1f;
	public float SE = 1f;

	public void Init()
	{
		BGM = 1f;
		Voice = 1f;
		SE = 1f;
		Mute = false;
	}
}
