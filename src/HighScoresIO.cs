/*
 * Stores two high-score lists, games and words, as PlayerPrefs strings of "{description|score}"
 * entries. Each list is ordered from highest to lowest score and capped at MAX_VALUES.
 * AddHighScore reads the list, inserts the new entry in place, trims it and writes it back through
 * SaveHighScores.
 */
using UnityEngine;
using System.Collections.Generic;

public class HighScoresIO {

    public static readonly string HIGH_SCORE_GAMES_PREF_KEY = "HIGH_SCORE_GAMES";
    public static readonly string HIGH_SCORE_WORDS_PREF_KEY = "HIGH_SCORE_WORDS";

    public static readonly int MAX_VALUES = 15;

    public static List<HighScore> GetHighScores(bool words) {

        if (words) {
            return ParsePreferenceValue(
                    PlayerPrefs.GetString(HIGH_SCORE_WORDS_PREF_KEY, string.Empty)
                );
        }
        else {
            return ParsePreferenceValue(
                    PlayerPrefs.GetString(HIGH_SCORE_GAMES_PREF_KEY, string.Empty)
                );
        }

    }

    /*
     * Επιστρέφει false άμα το σκορ δε μπορεί να μπει στο top scores διότι είτε
     * δε χωράει, είτε υπάρχει ήδη στη θέση του η ίδια λέξη.
     */
    public static bool AddHighScore(HighScore highScore, bool words) {

        // This is a fresh list, and changes persist only through SaveHighScores at the end.
        List<HighScore> highScores = GetHighScores(words);

        if (highScores.Count == 0) {
            highScores.Add(highScore);
        }
        else {
            HighScore lastScore = highScores[highScores.Count - 1];

            // A score not above the last one goes to the end, so ties land after existing equal
            // scores.
            if (lastScore.GetScore() >= highScore.GetScore()) {

                // Προστίθεται στο τέλος μόνο άμα υπάρχει περιθώριο και δεν είναι η ίδια λέξη με την τελευταία
                if (highScores.Count == MAX_VALUES) {
                    return false;
                }

                if (words && highScore.GetDescription().Equals(lastScore.GetDescription())) {
                    return false;
                }

                highScores.Add(highScore);
            }
            else {
                // Scans upward from the second-last entry. With scores 90, 70, 50 and a new 60,
                // i=1 matches 70 and the insert at 2 gives 90, 70, 60, 50. A new 95 ends the loop
                // with i at -1.
                int i = highScores.Count - 2;
                for (; i >= 0; i--) {
                    if (highScore.GetScore() <= highScores[i].GetScore()) {
                        // Only the entry the new one would sit right below is compared, so the
                        // same word elsewhere in the list is still accepted.
                        if (words && highScore.GetDescription().Equals(highScores[i].GetDescription())) {
                            return false;
                        }

                        highScores.Insert(i + 1, highScore);
                        break;
                    }
                }

                // Καινούριο High Score, ψηλότερα από τα άλλα
                if (i == -1) {
                    highScores.Insert(0, highScore);
                }

                // Να μη ξεφύγουν ποτέ τα μεγέθη.
                if (highScores.Count > MAX_VALUES) {
                    highScores.RemoveAt(highScores.Count - 1);
                }
            }
        }

        SaveHighScores(highScores, words);
        return true;
    }

    private static void SaveHighScores(List<HighScore> highScores, bool words) {
        if (words) {
            PlayerPrefs.SetString(HIGH_SCORE_WORDS_PREF_KEY, ToString(highScores));
        }
        else {
            PlayerPrefs.SetString(HIGH_SCORE_GAMES_PREF_KEY, ToString(highScores));
        }
        PlayerPrefs.Save();
    }

    private static List<HighScore> ParsePreferenceValue(string value) {
        List<HighScore> highScores = new List<HighScore>();
        // An empty or missing value gives an empty list.
        if (!value.Equals(string.Empty)) {
            // Splitting on both braces leaves empty pieces, skipped below. For example,
            // "{AB|30}{CD|20}" yields "", "AB|30", "", "CD|20", "".
            string[] splittedHighScores = value.Split("{}".ToCharArray());
            foreach (string splittedHighScore in splittedHighScores) {
                if (!splittedHighScore.Equals(string.Empty)) {
                    string[] descScore = splittedHighScore.Split("|".ToCharArray());
                    int score;
                    // A score that is not a number is read as 0.
                    int.TryParse(descScore[1], out score);
                    highScores.Add(
                            new HighScore(descScore[0], score)
                        );
                }                
            }
        }
        return highScores;
    }

    private static string ToString(List<HighScore> highScores) {
        string value = string.Empty;
        foreach (HighScore highScore in highScores) {
            value += "{" + highScore.GetDescription() + "|" + highScore.GetScore() + "}";
        }
        return value;
    }

}
