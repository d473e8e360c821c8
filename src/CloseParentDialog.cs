/*
 * Closes the dialog this object sits under, either by destroying the parent object or by only
 * hiding it.
 */
using UnityEngine;
using UnityEngine.UI;

public class CloseParentDialog : MonoBehaviour {

	public bool destroyDialog;

	public void CloseDialog(){
		if (destroyDialog) {
			Destroy (gameObject.transform.parent.gameObject);
		} else {
			gameObject.transform.parent.gameObject.SetActive (false);
		}

	}
}
