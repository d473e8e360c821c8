/*
 * Static helpers for comparing longs, rounding floats, and joining, listing and reversing arrays
 * and strings. Concat expects a destination sized with CalculateSumArraysLength.
 */
using System;
using System.Collections;

public class UtilsData {

    public static int CompareTo(long l, long r) {
        // Compares directly instead of subtracting, so extreme longs cannot overflow into a wrong
        // sign.
        return l < r ? -1 : (l == r ? 0 : 1);
    }

    // Στρογγυλοποίηση ενός float στον πλησιέστερο ακέραιο
    public static int FloatToInt(float value) {
        // The cast truncates toward zero, so non-negative halves round up: 2.5 becomes 3 and 2.4
        // becomes 2. A negative such as -2.7 becomes -2.
        return (int)(value + 0.5f);
    }

    // Αντιγράφει διαδοχικά τους πίνακες εισόδου στον concatArray
    public static object[] Concat(object[] concatArray, object[][] inputArrays) {
        // The destination must hold the summed lengths, or Array.Copy throws.
        int offset = 0;
        foreach (object[] inputArray in inputArrays) {
            Array.Copy(inputArray, 0, concatArray, offset, inputArray.Length);
            offset += inputArray.Length;
        }
        return concatArray;
    }

    public static int CalculateSumArraysLength(object[][] arrays) {
        int sumLength = 0;
        foreach (object[] array in arrays) {
            sumLength += array.Length;
        }
        return sumLength;
    }

    public static ArrayList ToList(object[] array) {
        ArrayList list = new ArrayList();
        list.AddRange(array);
        return list;
    }

    // Αντιστρέφει τη σειρά των στοιχείων του πίνακα
    public static object[] Invert(object[] array) {
        // Swaps mirrored pairs in place and returns the same array. With length 5, half is 2, so 1
        // swaps with 3 and 0 with 4, while the middle stays put.
        int half = array.Length >> 1;
        for (int i = half - 1; i >= 0; i--) {
            object element = array[i];
            int mirrorIndex = array.Length - i - 1;
            array[i] = array[mirrorIndex];
            array[mirrorIndex] = element;
        }
        return array;
    }

    // Αντιστρέφει τη σειρά των χαρακτήρων του string
    public static string Invert(string input) {
        // Works on a copy of the characters, so the input string is untouched.
        char[] chars = input.ToCharArray();
        int half = chars.Length >> 1;
        for (int i = half - 1; i >= 0; i--) {
            char character = chars[i];
            int mirrorIndex = chars.Length - i - 1;
            chars[i] = chars[mirrorIndex];
            chars[mirrorIndex] = character;
        }
        return new string(chars);
    }

}
