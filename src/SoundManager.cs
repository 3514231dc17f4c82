/*
 * Exposes this scene object's clips and sources through static methods, so any script can play
 * effects and control the music without a reference to it.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

	public AudioClip[] audioClip;//0.item, 1:hit 2:cr1, 3:BUTTON1

	static AudioClip[] audioClip_s;
	private static AudioSource audioSource;

	public AudioSource BGM;
	private static AudioSource BGM_s;

	void Awake()
	{
		// Copies the instance references into statics; the static methods fail until an instance
		// has woken.
		audioSource = audio;
		audioClip_s = audioClip;
		BGM_s = BGM;
	}

	// Update is called once per frame
	void Update () {
	
	}

	public static void PlaySound(int _index, float _volume = 1f)
	{
		// The index must be within the clip array, or the lookup throws.
		audioSource.PlayOneShot(audioClip_s[_index], _volume);
	}

	public static void PlayStop()
	{
		audioSource.Stop();
	}

	public static void BGMStop() {
		BGM_s.Stop();
	}

	public static void BGMPlay() {
		BGM_s.Play();
	}
}
