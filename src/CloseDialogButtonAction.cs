/*
 * Button callback that closes its dialog through the CloseParentDialog component on the same
 * GameObject.
 */
using UnityEngine;

public class CloseDialogButtonAction : MonoBehaviour {

	public void CloseParentDialogButtonAction() {
        GetComponent<CloseParentDialog>().CloseDialog();
    }

}
