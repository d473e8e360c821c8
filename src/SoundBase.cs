/*
 * Plays sound effects through one AudioSource behind a static Instance, with its volume kept in
 * PlayerPrefs under "Sound".
 */
using UnityEngine;

public class SoundBase : MonoBehaviour {

	public static readonly string SOUND_BASE_NAME = "SoundBase";
	public static SoundBase Instance;
	public AudioClip buttonClick;
	public AudioClip clearWord;
	public AudioClip win;
	private AudioSource audioSource;
	public static string SOUND_PREF_KEY = "Sound";

	/// <summary>
	/// Until this runs, Instance is null and every static method throws.
	/// </summary>
	void Start () {
		Instance = this;
		audioSource = gameObject.GetComponent<AudioSource> ();
		// An unsaved volume defaults to 1.0 (full).
		audioSource.volume = PlayerPrefs.GetFloat (SOUND_PREF_KEY, 1.0f);
	}

	public static void PlaySound(AudioClip audioClip){
		// PlayOneShot layers clips without cutting off ones already playing, all scaled by the
		// source volume.
		Instance.audioSource.PlayOneShot (audioClip);
	}

	public static void SetVolume(float volume){
		Instance.audioSource.volume = volume;
		// Saving the key here makes the new volume the value read back on the next Start.
		PlayerPrefs.SetFloat (SOUND_PREF_KEY, volume);
		PlayerPrefs.Save ();
	}

	public static float GetVolume(){
		return Instance.audioSource.volume;
	}
		
}
