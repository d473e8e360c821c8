/*
 * Handles the game screen's buttons: a two-page help dialog that also opens on the first launch, a
 * yes/no dialog, returning home, playing again after an interstitial ad, and sharing the score.
 * Help pages are children of pagesParent, and currentHelpPageIndex tracks the one shown.
 */
using UnityEngine;

public class MainGameButtonsActions : MonoBehaviour {
	private static readonly int HELP_PAGES_TOTAL = 2;

	public GameObject helpDialog;
	public GameObject pagesParent;
	public GameObject yesNoDialog;
	public string androidStoreUrl;
	public string iosStoreUrl;
	public string shareImageUrl;
	
	private int currentHelpPageIndex;
	private BackButtonAction backButtonAction;
	
	public MainGameButtonsActions() {
	}
	
	private void Awake() {
		this.backButtonAction = GetComponent<BackButtonAction>();
		// A missing FirstGame key means a first launch; the key is then stored, so help opens on
		// its own only once.
		int first = PlayerPrefs.GetInt("FirstGame", -1);
		if (first < 0) {
			PlayerPrefs.SetInt("FirstGame", 1);
			PlayerPrefs.Save();
			this.HelpButtonAction();
		}
	}
	
	public void OnGUI() {
	}

	public void HelpButtonAction() {
		SoundBase.PlaySound(SoundBase.Instance.buttonClick);
		this.helpDialog.SetActive(true);	
		this.ShowHelpPage(0);	
	}

	public void HelpNext() {
		// Pages run from 0 to HELP_PAGES_TOTAL - 1, so Next stops at page 1.
		if (this.currentHelpPageIndex >= HELP_PAGES_TOTAL - 1) {
			return;
		}
		SoundBase.PlaySound(SoundBase.Instance.buttonClick);
		this.ShowHelpPage(this.currentHelpPageIndex + 1);
	}

	public void HelpPrev() {
		if (this.currentHelpPageIndex <= 0) {
			return;
		}
		SoundBase.PlaySound(SoundBase.Instance.buttonClick);
		this.ShowHelpPage(this.currentHelpPageIndex - 1);
	}

	public void ShowYesNoDialog() {
		SoundBase.PlaySound(SoundBase.Instance.buttonClick);
		this.yesNoDialog.SetActive(true);	
	}

	public void HomeButtonAction() {
		// Saved game state is cleared before the back action runs.
		GameStateIO.ClearGameState();
		this.backButtonAction.ClickAction();
	}

	public void HomeButtonActionWithAd() {
		AdMobHandler.ShowInterstitialAd(this.GoHome);
	}

	public void PlayAgainButtonAction() {
		AdMobHandler.ShowInterstitialAd(this.PlayAgain);
	}

	public void ShareScoreButtonAction() {
		SoundBase.PlaySound(SoundBase.Instance.buttonClick);
		this.FeedShare();
	}

	/// <summary>
	/// Has the (object, EventArgs) shape of System.EventHandler, so it can be passed to
	/// ShowInterstitialAd.
	/// </summary>
	public void GoHome(object sender, System.EventArgs e) {
		Debug.Log("GoHome");
		this.backButtonAction.ClickAction();
	}

	public void PlayAgain(object sender, System.EventArgs e) {
		Debug.Log("PlayAgain");
		SoundBase.PlaySound(SoundBase.Instance.buttonClick);
		Application.LoadLevel("MainGame");
	}

	private void ShowHelpPage(int helpPageIndex) {
		// Hiding the old page before showing the new one keeps a page visible when both indexes
		// are equal, as when help opens on page 0 while page 0 is current.
		this.pagesParent.transform.GetChild(this.currentHelpPageIndex).gameObject.SetActive(false);
		this.pagesParent.transform.GetChild(helpPageIndex).gameObject.SetActive(true);
		this.currentHelpPageIndex = helpPageIndex;
	}

	private void FeedShare() {
		HighScoreInfo highScoreInfo = new HighScoreInfo();
		highScoreInfo.isWord = false;
		// The score is turned into a string by concatenation.
		highScoreInfo.score = GetComponent<MainGameController>().GetScore() + string.Empty;
		HighScoresController.FeedShare(highScoreInfo, this.androidStoreUrl, this.shareImageUrl);
	}
}
