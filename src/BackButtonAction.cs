/*
 * Button handler that plays the shared click sound, then returns to the previous scene.
 */
using UnityEngine;

public class BackButtonAction : MonoBehaviour {

	public void ClickAction () {
		SoundBase.PlaySound (SoundBase.Instance.buttonClick);
		ApplicationController.GoBack ();
	}
}
