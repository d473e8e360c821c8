/*
 * Holds the music AudioSource behind a static Instance and keeps its volume in PlayerPrefs under
 * "Music".
 */
using UnityEngine;

public class MusicBase : MonoBehaviour {

	public static readonly string MUSIC_BASE_NAME = "MusicBase";
	public static MusicBase Instance;
	private AudioSource audioSource;
	public static string MUSIC_PREF_KEY = "Music";

	/// <summary>
	/// Instance is only set here, so static calls made before Start run throw.
	/// </summary>
	void Start () {
		Instance = this;
		audioSource = gameObject.GetComponent<AudioSource> ();
		// If no volume was ever saved, it defaults to 1.0.
		audioSource.volume = PlayerPrefs.GetFloat (MUSIC_PREF_KEY, 1.0f);
	}

	public static void SetVolume(float volume){
		Instance.audioSource.volume = volume;
		// Saved immediately, so the setting persists even if the app quits.
		PlayerPrefs.SetFloat (MUSIC_PREF_KEY, volume);
		PlayerPrefs.Save ();
	}

	public static float GetVolume(){
		return Instance.audioSource.volume;
	}
}
