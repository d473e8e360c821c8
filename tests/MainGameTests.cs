/*
 * Plays the MainGame scene through the player's click, tap and drag commands and reads the result
 * back from the screen text. Most tests start from a known saved grid through Play, so words and
 * positions are fixed; Grid and Value pull the letter rows and named texts out of a screen, with
 * null standing for a text not shown.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MainGameTests : GameTest {
	private const string LETTERS = "ΑΒΓΔΕΖΗΘΙΚΛΜΝΞΟΠΡΣΤΥΦΧΨΩ";
	// Rows top to bottom; the letter in column C, row R is at X = C - 2, Y = 2 - R.
	private const string GRID = "ΝΕΡΟΑ ΘΑΛΑΣ ΠΙΤΑΣ ΚΑΙΡΟ ΓΑΤΑΜ";

	// Starts the player on a saved game of this grid and clicks play.
	private static string Play(int moves = 20, string grid = GRID) {
		string[] rows = grid.Split(' ');
		PlayerPrefs.SetInt("FirstGame", 1);
		// The saved state is score, moves, 5, 5 and then 25 letter indices taken column by column:
		// entry i is row i % 5, column i / 5, so entry 1 is Θ, index 7 in LETTERS.
		PlayerPrefs.SetString("GameState", "0," + moves + ",5,5," + string.Join(",", Enumerable.Range(0, 25).Select(i => LETTERS.IndexOf(rows[i % 5][i / 5]))));
		PlayerPrefs.Save();
		Start();
		return Do("click play");
	}

	// The letters on screen, a row at a time.
	private static string Grid(string screen) {
		// Keeps the lines with a letter, groups them by their y field and joins each group's
		// letters, so rows come out in the order the screen lists them.
		return string.Join(" ", Regex.Matches(screen, @"^\S+ (\S+) letter: (.)$", RegexOptions.Multiline)
			.GroupBy(match => match.Groups[1].Value).Select(row => string.Concat(row.Select(match => match.Groups[2].Value))));
	}

	private static string Value(string screen, string name) {
		Match match = Regex.Match(screen, @"^\S+ \S+ " + name + ": (.*)$", RegexOptions.Multiline);
		return match.Success ? match.Groups[1].Value : null;
	}

	private static string SavedGame() => PlayerPrefs.GetString("GameState", null);

	[Fact]
	public void NewGameDealsAGridWithPointsAndOpensTheHelpOnTheFirstGame() {
		HighScoresIO.AddHighScore(new HighScore("2026-01-01", 500), false);
		Start();
		string screen = Do("click play");
		Assert.Matches("^([" + LETTERS + "]{5} ){4}[" + LETTERS + "]{5}$", Grid(screen));
		Assert.Equal(25, Regex.Matches(screen, @" points: (5|10|20|40)\n").Count);
		Assert.Equal("0", Value(screen, "score"));
		Assert.Equal("500", Value(screen, "best"));
		Assert.Equal("20", Value(screen, "moves"));
		Assert.NotNull(Value(screen, "help1"));
		screen = Do("click next");
		Assert.Null(Value(screen, "help1"));
		Assert.NotNull(Value(screen, "help2"));
		Assert.NotNull(Value(Do("click prev"), "help1"));
		Assert.Null(Value(Do("click ok"), "help1"));
		Start();
		Assert.Null(Value(Do("click play"), "help1"));
	}

	[Fact]
	public void SpellingShowsTheWordAndItsScoreTrimsOnAnEarlierLetterAndClearsOutside() {
		Play();
		string screen = Do("drag -2 2 1 2");
		Assert.Equal("ΝΕΡΟ", Value(screen, "word"));
		Assert.StartsWith("(", Value(screen, "wordScore"));
		// Tapping Ε, an earlier letter of the word, cuts the word back to ΝΕ.
		screen = Do("tap -1 2");
		Assert.Equal("ΝΕ", Value(screen, "word"));
		Assert.Null(Value(screen, "wordScore"));
		Assert.Null(Value(Do("tap 5 5"), "word"));
	}

	[Fact]
	public void ATapOnANonNeighbourStartsANewWord() {
		Play();
		Do("tap -2 2");
		Do("tap -1 2");
		// Ο at column 3 does not touch Ε at column 1, so it begins a new word.
		Assert.Equal("Ο", Value(Do("tap 1 2"), "word"));
	}

	[Fact]
	public void AcceptingAWordScoresItClearsItLetsTheLettersAboveFallAndSavesTheGame() {
		Play();
		string wordScore = Value(Do("drag -2 -2 1 -2"), "wordScore");
		string points = Regex.Match(wordScore, @"^\((\d+)\)").Groups[1].Value;
		// A second tap on the word's last letter accepts it: columns 0 to 3 drop one row and take
		// a new letter on top, while column 4 keeps Α Σ Σ Ο Μ.
		string screen = Do("tap 1 -2");
		Assert.Equal(points, Value(screen, "score"));
		Assert.Equal(points, Value(screen, "best"));
		Assert.Equal("19", Value(screen, "moves"));
		Assert.Null(Value(screen, "word"));
		Assert.Matches("^[" + LETTERS + "]{4}Α ΝΕΡΟΣ ΘΑΛΑΣ ΠΙΤΑΟ ΚΑΙΡΜ$", Grid(screen));
		Assert.Equal("ΓΑΤΑ", HighScoresIO.GetHighScores(true)[0].GetDescription());
		Assert.StartsWith(points + ",19,5,5,", SavedGame());
	}

	[Fact]
	public void AWordNotInTheDictionaryIsNotAccepted() {
		Play();
		Do("drag -2 2 -1 2");
		string screen = Do("tap -1 2");
		Assert.Equal("ΝΕ", Value(screen, "word"));
		Assert.Equal("0", Value(screen, "score"));
		Assert.Equal("20", Value(screen, "moves"));
	}

	[Fact]
	public void AWordOfSevenLettersGivesBonusMoves() {
		Play();
		// The path runs along row 1, down column 4 to Σ and back left to Α.
		Assert.Equal("ΘΑΛΑΣΣΑ", Value(Do("drag -2 1 2 1 2 0 1 0"), "word"));
		string screen = Do("tap 1 0");
		Assert.Equal("+1 κινήσεις μπόνους!", Value(screen, "bonusMoves"));
		// The move spent and the bonus move cancel out, leaving 20.
		Assert.Equal("20", Value(screen, "moves"));
		Assert.Null(Value(Do("tap 5 5"), "bonusMoves"));
	}

	[Fact]
	public void TwoArrowsOfAKindSwapTheirRowsOrColumnsSpendAMoveAndSaveTheGame() {
		Play();
		Do("tap -3 2");
		// Taps left of the grid at x -3 pick the arrows of rows 0 and 4, which swap.
		string screen = Do("tap -3 -2");
		Assert.Equal("ΓΑΤΑΜ ΘΑΛΑΣ ΠΙΤΑΣ ΚΑΙΡΟ ΝΕΡΟΑ", Grid(screen));
		Assert.Equal("19", Value(screen, "moves"));
		// After the swap column 0 reads Γ Θ Π Κ Ν, indices 2, 7, 15, 9, 12.
		Assert.StartsWith("0,19,5,5,2,7,15,9,12,", SavedGame());
		Do("tap -2 3");
		// Arrows above the grid at y 3 pick columns; columns 0 and 1 swap.
		Assert.Equal("ΑΓΤΑΜ ΑΘΛΑΣ ΙΠΤΑΣ ΑΚΙΡΟ ΕΝΡΟΑ", Grid(Do("tap -1 3")));
	}

	[Fact]
	public void TheSameArrowTwiceDeselectsAndAnArrowOfTheOtherKindMovesTheSelection() {
		Play();
		GameObject rowSelection = GameObject.Find("MainGame").GetComponent<MainGameController>().rowSelectionSprite;
		GameObject columnSelection = GameObject.Find("MainGame").GetComponent<MainGameController>().columnSelectionSprite;
		Assert.Equal("Διάλεξε γραμμή για ανταλλαγή", Value(Do("tap -3 2"), "word"));
		Assert.True(rowSelection.activeSelf);
		Assert.Null(Value(Do("tap -3 2"), "word"));
		Assert.False(rowSelection.activeSelf);
		Do("tap -3 2");
		Assert.Equal("Διάλεξε στήλη για ανταλλαγή", Value(Do("tap -2 3"), "word"));
		Assert.False(rowSelection.activeSelf);
		Assert.True(columnSelection.activeSelf);
		// With a column chosen, a row arrow moves the selection back to rows and swaps nothing, so
		// the grid and moves stay.
		string screen = Do("tap -3 -2");
		Assert.Equal(GRID, Grid(screen));
		Assert.Equal("20", Value(screen, "moves"));
	}

	[Fact]
	public void TheLastMoveEndsTheGameRecordsItClearsTheSaveAndAgainOrLeaveGoThroughTheAd() {
		Play(1);
		Do("drag -2 2 1 2");
		// The one move left is spent here, which ends the game.
		string screen = Do("tap 1 2");
		string score = Value(screen, "score");
		Assert.Equal(score, Value(screen, "finalScore"));
		Assert.Equal(System.DateTime.Now.ToString("yyyy-MM-dd") + ":" + score, string.Join(" ", HighScoresIO.GetHighScores(false).Select(entry => entry.GetDescription() + ":" + entry.GetScore())));
		Assert.False(PlayerPrefs.HasKey("GameState"));
		// Taps on the grid do nothing once the game is over.
		Assert.Null(Value(Do("tap -2 1"), "word"));
		screen = Do("click again");
		// Play again asks for the interstitial ad before PlayAgain runs.
		Assert.Contains("AdMob interstitial ad asked for\nPlayAgain", log.ToString());
		Assert.Equal("20", Value(screen, "moves"));
		Assert.Equal("0", Value(screen, "score"));
		Assert.Null(Value(screen, "finalScore"));
		Play(1);
		Do("drag -2 2 1 2");
		Do("tap 1 2");
		Assert.StartsWith("== Home", Do("click leave"));
		Assert.Contains("GoHome", log.ToString());
	}

	[Fact]
	public void ALeftGameResumesAndHomeThenYesClearsIt() {
		Play();
		Do("drag -2 -2 1 -2");
		string screen = Do("tap 1 -2");
		Start();
		string resumed = Do("click play");
		Assert.Equal(Grid(screen), Grid(resumed));
		Assert.Equal(Value(screen, "score"), Value(resumed, "score"));
		Assert.Equal("19", Value(resumed, "moves"));
		Do("click home");
		Assert.StartsWith("== Home", Do("click yes"));
		Assert.False(PlayerPrefs.HasKey("GameState"));
	}

	[Fact]
	public void AFourLetterWordWorthThirtyScoresFourTimes() {
		Play();
		// ΝΕΡΟ's letters are worth 30 together, and four letters multiply that by 4 into 120.
		Assert.Equal("(120) [4x]", Value(Do("drag -2 2 1 2"), "wordScore"));
		Assert.Equal("120", Value(Do("tap 1 2"), "score"));
	}

	[Fact]
	public void ShareHandsTheFinalScoreOrATableRowToTheSocialShare() {
		Play(1);
		Do("drag -2 2 1 2");
		Do("tap 1 2");
		Do("click share");
		Assert.Contains("FB.FeedShare link: https://store.example.com/app description: Πέτυχα σκορ 120 πόντων στη Λεξοσύνθεση! Μπορείς να το ξεπεράσεις; picture: https://example.com/share.png", log.ToString());
		Start("HighScores");
		Do("click words");
		// The ΝΕΡΟ word score recorded by the game above is the table row whose share box is
		// clicked.
		Do("mouse 1");
		Assert.Contains("FB.FeedShare link: https://store.example.com/app description: Βρήκα τη λέξη ΝΕΡΟ και κέρδισα 120 πόντους! picture: https://example.com/share.png", log.ToString());
	}
}
