/*
 * Holds a letter set with points per letter and picks random letter indexes weighted by frequency.
 * A running sum of the frequencies is built once in the constructor, and the same index addresses
 * the letters, the points and that sum.
 */
using UnityEngine;

public class Alphabet {
    
    private string letters;
    private int[] points;

    // Αθροιστικές συχνότητες των γραμμάτων σε αύξουσα σειρά
    private float[] frequenciesAscended;

    public Alphabet(string letters, int[] points, float[] frequencies) {
        this.letters = letters;
        this.points = points;

        // Υπολογισμός των αθροιστικών συχνοτήτων
        frequenciesAscended = new float[frequencies.Length];
        // The frequencies must be non-empty, or this line throws. For example, {0.5, 0.3, 0.2}
        // becomes {0.5, 0.8, 1.0}.
        frequenciesAscended[0] = frequencies[0];
        for (int i = 1; i < frequencies.Length; i++) {
            frequenciesAscended[i] = frequenciesAscended[i - 1] + frequencies[i];
        }

    }
    public int GetRandomLetterIndex() {
        // Random.value lies in [0, 1], and the first running total at or above it wins. For
        // example, 0.6 with {0.5, 0.8, 1.0} gives index 1.
        float value = Random.value;
        for (int i = 0; i < frequenciesAscended.Length; i++) {
            if (value <= frequenciesAscended[i]) {
                return i;
            }
        }
        return -1; // Unreachable - για να μη βγάζει πότε error
    }

    public char GetLetter(int letterIndex) {
        return letters[letterIndex];
    }

    public int GetLetterPoints(int letterIndex) {
        return points[letterIndex];
    }

}
