/*
 * Checks the letter grid alone: clearing a word's cells and refilling them from the top, and a
 * game state saved and read back through PlayerPrefs.
 */
using System.Collections.Generic;
using Xunit;

public class GridTests : GameTest {
	// New letters always come out as the last index, F.
	private static readonly Alphabet alphabet = new Alphabet("ABCDEF", new[] { 1, 2, 3, 4, 5, 6 }, new[] { 0f, 0f, 0f, 0f, 0f, 1f });

	private static LettersGrid Grid(params int[] columnByColumn) {
		LettersGrid grid = new LettersGrid(2, 3, alphabet, false);
		for (int i = 0; i < columnByColumn.Length; i++) {
			grid.SetLetterIndex(i / 3, i % 3, columnByColumn[i]);
		}
		return grid;
	}

	[Fact]
	public void ClearWordRefillsFromTheTopAndTheLettersAboveFallInOrder() {
		// Column 0 holds A B C and column 1 holds D E B; clearing B from column 0 drops A to the
		// middle under a new F, and clearing D and B from column 1 drops E to the bottom under two
		// Fs, so added lists one F index (5) for column 0 and two for column 1.
		LettersGrid grid = Grid(0, 1, 2, 3, 4, 1);
		List<int>[] added = grid.ClearWord(new List<Point2D> { new Point2D(0, 1), new Point2D(1, 0), new Point2D(1, 2) });
		Assert.Equal("FF\nAF\nCE\n", grid.ToString().Replace("\t", ""));
		Assert.Equal(new[] { 5 }, added[0]);
		Assert.Equal(new[] { 5, 5 }, added[1]);
	}

	[Fact]
	public void GameStateIsSavedAndLoadedBack() {
		GameStateIO.SaveGameState(new GameStateIO.GameState(Grid(0, 1, 2, 3, 4, 5), 120, 7));
		GameStateIO.GameState loaded = GameStateIO.LoadGameState(alphabet);
		Assert.Equal("AD\nBE\nCF\n", loaded.GetLettersGrid().ToString().Replace("\t", ""));
		Assert.Equal(120, loaded.GetScore());
		Assert.Equal(7, loaded.GetMoves());
	}
}
