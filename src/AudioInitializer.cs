/*
 * Creates the sound and music objects from prefabs on Awake, under their name constants.
 */
using UnityEngine;

public class AudioInitializer : MonoBehaviour {

	public GameObject soundBasePrefab;
	public GameObject musicBasePrefab;

	void Awake(){
		InstantiateObject.Instantiate (soundBasePrefab, SoundBase.SOUND_BASE_NAME);
		InstantiateObject.Instantiate (musicBasePrefab, MusicBase.MUSIC_BASE_NAME);
	}
}
