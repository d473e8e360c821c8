/*
 * Checks the two high-score tables, games and words: their order, size and refusals in
 * HighScoresIO, how the HighScores scene lists them, and how a table row's share box answers the
 * mouse.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class HighScoresTests : GameTest {
	private static string Table(bool words) => string.Join(" ", HighScoresIO.GetHighScores(words).Select(score => score.GetDescription() + ":" + score.GetScore()));

	[Fact]
	public void TablesShowBestFirstWithRanks() {
		HighScoresIO.AddHighScore(new HighScore("2026-01-01", 100), false);
		HighScoresIO.AddHighScore(new HighScore("2026-01-02", 300), false);
		HighScoresIO.AddHighScore(new HighScore("ΝΕΡΟ", 120), true);
		HighScoresIO.AddHighScore(new HighScore("ΓΑΤΑ", 240), true);
		Start();
		string games = Do("click scores");
		// Each line is an x and y position, a name and a value; the first entry sits at y 4 and
		// the next one row lower at y 3.
		Assert.Contains("-4 4 rank: 1.\n-2 4 description: 2026-01-02\n2 4 score: 300\n-4 3 rank: 2.\n-2 3 description: 2026-01-01\n2 3 score: 100\n", games);
		string words = Do("click words");
		Assert.Contains("-4 4 rank: 1.\n-2 4 description: ΓΑΤΑ\n2 4 score: 240\n-4 3 rank: 2.\n-2 3 description: ΝΕΡΟ\n", words);
		Assert.DoesNotContain("2026", words);
		Assert.Equal(games, Do("click games"));
	}

	[Fact]
	public void AddHighScoreKeepsBestFirstTiesBelowAtMostFifteenAndRefusesAWordEqualToItsNeighbour() {
		HighScoresIO.AddHighScore(new HighScore("Α", 10), true);
		HighScoresIO.AddHighScore(new HighScore("Β", 30), true);
		HighScoresIO.AddHighScore(new HighScore("Γ", 10), true);
		HighScoresIO.AddHighScore(new HighScore("Δ", 20), true);
		HighScoresIO.AddHighScore(new HighScore("Ε", 30), true);
		// Equal scores go below the ones already there, so Β stays above Ε and Α above Γ.
		Assert.Equal("Β:30 Ε:30 Δ:20 Α:10 Γ:10", Table(true));
		// Γ with 5 would land right under Γ with 10, and Ε with 25 right under Ε with 30, so both
		// are refused; Δ with 25 is accepted as it goes in the other table.
		Assert.False(HighScoresIO.AddHighScore(new HighScore("Γ", 5), true));
		Assert.False(HighScoresIO.AddHighScore(new HighScore("Ε", 25), true));
		Assert.True(HighScoresIO.AddHighScore(new HighScore("Δ", 25), false));
		for (int i = 1; i <= 16; i++) {
			HighScoresIO.AddHighScore(new HighScore("game" + i, i), false);
		}
		// The sixteen games plus Δ make seventeen, cut to fifteen from the bottom, so game1 and
		// game2 are gone and a score of 2 no longer reaches the table.
		Assert.Equal(15, HighScoresIO.GetHighScores(false).Count);
		Assert.StartsWith("Δ:25 game16:16", Table(false));
		Assert.EndsWith("game3:3", Table(false));
		Assert.False(HighScoresIO.AddHighScore(new HighScore("game0", 2), false));
	}

	[Fact]
	public void ShareBoxColoursFollowHoverAndPressAndOnlyAReleaseInsideClicks() {
		HighScoresIO.AddHighScore(new HighScore("ΝΕΡΟ", 120), true);
		Start("HighScores");
		Do("click words");
		HighScoreMouseHandler box = Find<HighScoreMouseHandler>();
		MouseHandlerColors colors = box.GetComponent<MouseHandlerColors>();
		Material material = box.transform.GetChild(0).GetComponent<Renderer>().material;
		// Sets this frame's button flags, sends the mouse messages to the box, then runs one
		// frame.
		void Frame(bool down, bool up, params string[] messages) {
			Engine.SetButtons(down, up);
			foreach (string message in messages) {
				box.gameObject.SendMessage(message);
			}
			Engine.Frame(0.1f);
		}
		Assert.Equal(colors.mouseExitColor, material.color);
		Frame(false, false, "OnMouseEnter", "OnMouseOver");
		Assert.Equal(colors.mouseOverColor, material.color);
		Frame(true, false, "OnMouseOver");
		Assert.Equal(colors.mouseClickColor, material.color);
		Frame(false, false, "OnMouseExit");
		Assert.Equal(colors.mouseExitColor, material.color);
		// Coming back while the button is still held shows the pressed colour again; the release
		// inside then clicks once.
		Frame(false, false, "OnMouseEnter");
		Assert.Equal(colors.mouseClickColor, material.color);
		Frame(false, true, "OnMouseOver");
		Assert.Equal(colors.mouseOverColor, material.color);
		Assert.Single(log.ToString().Split('\n'), line => line.StartsWith("HighScoreMouseHandler.ClickAction"));
		Frame(true, false, "OnMouseOver");
		Frame(false, false, "OnMouseExit");
		Frame(false, true);
		Assert.Equal(colors.mouseExitColor, material.color);
		Assert.Single(log.ToString().Split('\n'), line => line.StartsWith("HighScoreMouseHandler.ClickAction"));
	}
}
