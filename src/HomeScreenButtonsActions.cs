/*
 * Home screen button handlers, each of which plays the click sound before acting. Start counts one
 * visit with the PeriodicActionTriggerCounter on the same object, which invokes its event only
 * when its own conditions are met.
 */
using UnityEngine;

public class HomeScreenButtonsActions : MonoBehaviour {

    public GameObject rateUsDialog;

    public string androidRateUrl;
    public string iosRateUrl;

    private void Awake() {
        // Για να ξεκινήσει πάντα με window mode
        Screen.fullScreen = false;
    }

    void Start() {

        // Διάλογος αξιολόγησης
        this.GetComponent<PeriodicActionTriggerCounter>().Trigger();

    }

    public void PlayButtonAction() {
        SoundBase.PlaySound(SoundBase.Instance.buttonClick);
        ApplicationController.LoadScene("MainGame");
    }

    public void HighScoresButtonAction() {
        SoundBase.PlaySound(SoundBase.Instance.buttonClick);
        ApplicationController.LoadScene("HighScores");
    }

    public void RateButtonAction() {
        SoundBase.PlaySound(SoundBase.Instance.buttonClick);
        // Marks the prompt as answered and resets the counter's action count when maxActions is
        // set. A date is also stored when a restart delay in days is configured.
        this.GetComponent<PeriodicActionTriggerCounter>().UserResponseCompleted();
        rateUsDialog.SetActive(false);

        // Άνοιγμα rating link
        Application.OpenURL(androidRateUrl);
    }

    public void ShowRateUsDialog() {
        SoundBase.PlaySound(SoundBase.Instance.buttonClick);
        rateUsDialog.SetActive(true);
    }

}
