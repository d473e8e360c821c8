/*
 * Saves and restores a game in progress as one comma-separated PlayerPrefs string under the key
 * "GameState". ClearGameState removes that key. LoadGameState rebuilds a LettersGrid against the
 * given Alphabet and wraps it with score and moves in a GameState. Save and load must walk the
 * grid in the same column-then-row order.
 */
using UnityEngine;

public class GameStateIO {
    
    public static void SaveGameState(GameState gameState) {

        LettersGrid lettersGrid = gameState.GetLettersGrid();
        // The header is score, moves, columns and rows, followed by one letter index per cell. A
        // 2x2 grid with score 120 and moves 7 gives "120,7,2,2" and then cells (0,0), (0,1),
        // (1,0), (1,1).
        string value = gameState.GetScore() + "," + gameState.GetMoves() + "," + lettersGrid.GetColumns() + "," + lettersGrid.GetRows();
        for (int i = 0; i < lettersGrid.GetColumns(); i++) {
            for (int j = 0; j < lettersGrid.GetRows(); j++) {
                value += "," + lettersGrid.GetLetterIndex(i, j);
            }
        }

        PlayerPrefs.SetString("GameState", value);
        PlayerPrefs.Save();
    }   

    public static GameState LoadGameState(Alphabet alphabet) {

        string value = PlayerPrefs.GetString("GameState");
        string[] values = value.Split(",".ToCharArray());
        int score;
        // TryParse leaves 0 when a field is not a number, so a bad field loads as zero.
        int.TryParse(values[0], out score);
        int moves;
        int.TryParse(values[1], out moves);
        int columns;
        int.TryParse(values[2], out columns);
        int rows;
        int.TryParse(values[3], out rows);
        LettersGrid lettersGrid = new LettersGrid(columns, rows, alphabet, false);
        // Cell values start after the four header fields.
        int j = 4;
        for (int i = 0; i < lettersGrid.GetColumns(); i++) {
            for (int k = 0; k < lettersGrid.GetRows(); k++) {
                int letterIndex;
                int.TryParse(values[j++], out letterIndex);
                lettersGrid.SetLetterIndex(i, k, letterIndex);
            }
        }
        return new GameState(lettersGrid, score, moves);
    }

    public static void ClearGameState() {
        PlayerPrefs.DeleteKey("GameState");
        PlayerPrefs.Save();
    }

    /// <summary>
    /// Read-only holder of the grid, score and moves that passes between save and load.
    /// </summary>
    public class GameState {

        private LettersGrid lettersGrid;
        private int score;
        private int moves;

        public GameState(LettersGrid lettersGrid, int score, int moves) {
            this.lettersGrid = lettersGrid;
            this.score = score;
            this.moves = moves;
        }

        public LettersGrid GetLettersGrid() {
            return lettersGrid;
        }

        public int GetScore() {
            return score;
        }

        public int GetMoves() {
            return moves;
        }

    }
}
