/*
 * Checks the Home scene through the player: audio set up once, window mode, the buttons and the
 * back history, the rate-us prompt and the sound settings that persist in PlayerPrefs.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class HomeTests : GameTest {
	/// <summary>
	/// Counts active transforms by name, so a second visit to Home that made new audio objects
	/// would show as 2.
	/// </summary>
	private static int Count(string name) => Engine.Active<Transform>().Count(transform => transform.name == name);

	[Fact]
	public void StartMakesTheAudioOnceSetsWindowModeAndCountsTheRateUsTrigger() {
		Start();
		Assert.False(UnityEngine.Screen.fullScreen);
		Assert.Equal(1, PlayerPrefs.GetInt("RateUs"));
		Do("click scores");
		Do("click back");
		Assert.Equal(1, Count("SoundBase"));
		Assert.Equal(1, Count("MusicBase"));
		Assert.Contains("sound buttonClick", log.ToString());
	}

	[Fact]
	public void ButtonsGoToTheScenesAndBack() {
		Start();
		Assert.StartsWith("== HighScores", Do("click scores"));
		Assert.StartsWith("== Home", Do("click back"));
		Assert.StartsWith("== MainGame", Do("click play"));
	}

	[Fact]
	public void BackReturnsThroughTheHistoryInOrderAndAnEmptyHistoryDoesNothing() {
		Start();
		Do("click play");
		// Engine.Frame(0) lets the load take effect, as a scene change waits for the end of the
		// frame.
		ApplicationController.LoadScene("HighScores");
		Engine.Frame(0);
		Assert.StartsWith("== MainGame", Do("click back"));
		Do("click home");
		Assert.StartsWith("== Home", Do("click yes"));
		// With the history used up, GoBack leaves the player on Home.
		ApplicationController.GoBack();
		Engine.Frame(0);
		Assert.StartsWith("== Home", Player.Screen());
		Assert.StartsWith("== HighScores", Start("HighScores"));
		Assert.StartsWith("== HighScores", Do("click back"));
	}

	[Fact]
	public void RateUsShowsOnEveryThirdStartAndStaysAwayForThirtyDaysAfterAnAnswer() {
		Assert.DoesNotContain("rateUsText", Start());
		Assert.DoesNotContain("rateUsText", Start());
		Assert.Contains("rateUsText", Start());
		Assert.DoesNotContain("rateUsText", Do("click later"));
		Assert.Contains("rateUsText", Do("click rateus"));
		Assert.DoesNotContain("rateUsText", Do("click rate"));
		Assert.Contains("OpenURL https://", log.ToString());
		// Once answered, six starts, enough for two more thirds, show nothing.
		for (int i = 0; i < 6; i++) {
			Assert.DoesNotContain("rateUsText", Start());
		}
		// Backdating the answer by thirty-one days lets the prompt back, again on the third start.
		PlayerPrefs.SetString("RateUs_USER_RESPONSE_DATE", UtilsVarious.GetEnglishDateTimeString(DateTime.Now.AddDays(-31)));
		PlayerPrefs.Save();
		Assert.DoesNotContain("rateUsText", Start());
		Assert.DoesNotContain("rateUsText", Start());
		Assert.Contains("rateUsText", Start());
	}

	[Fact]
	public void SettingsMuteAndUnmuteWithTheirIconsAndTheChoiceIsKept() {
		Start();
		Assert.Contains("image music: music\n", Do("click settings"));
		Assert.Contains("image music: music-muted\n", Do("click music"));
		Assert.Contains("image sound: sound-muted\n", Do("click sound"));
		Assert.DoesNotContain("image music", Do("click close"));
		Start();
		string screen = Do("click settings");
		Assert.Contains("image music: music-muted\n", screen);
		// The muted sound still plays, at volume 0, after a fresh start.
		Assert.Contains("sound buttonClick at volume 0", log.ToString());
		Assert.Contains("image sound: sound\n", Do("click sound"));
		Assert.Equal(1, PlayerPrefs.GetFloat(SoundBase.SOUND_PREF_KEY));
	}
}
