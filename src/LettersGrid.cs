/*
 * Holds a cols × rows grid of alphabet indexes, indexed [col, row], with row 0 printed first by
 * ToString. ClearWord marks a word's cells as -1, draws one new random letter per cell and calls
 * ShiftToBottom. ShiftToBottom drops each column's surviving letters to the highest row indexes
 * and writes the new letters into the freed rows at the top. The points for a word are the sum of
 * the alphabet points of its cells.
 */
using System.Collections.Generic;
using UnityEngine;

public class LettersGrid {
	private int cols;
	private int rows;
	private Alphabet alphabet;
	private int[,] alphabetIndexes;

	public LettersGrid(int cols, int rows, Alphabet alphabet) : this(cols, rows, alphabet, true) {
	}

	public LettersGrid(int cols, int rows, Alphabet alphabet, bool initializeLetters) {
		this.cols = cols;
		this.rows = rows;
		this.alphabet = alphabet;
		this.alphabetIndexes = new int[cols, rows];
		if (initializeLetters) {
			// Each cell gets a random letter index from the alphabet; with initializeLetters false
			// every cell stays 0.
			for (int i = cols - 1; i >= 0 ; i--) {
				for (int j = rows - 1; j >= 0 ; j--) {
					this.alphabetIndexes[i, j] = alphabet.GetRandomLetterIndex();
				}
			}
		}
	}

	public int GetColumns() {
		return this.cols;
	}

	public int GetRows() {
		return this.rows;
	}

	public char GetLetter(int col, int row) {
		return this.alphabet.GetLetter(this.alphabetIndexes[col, row]);
	}

	public int GetLetterIndex(int col, int row) {
		return this.alphabetIndexes[col, row];
	}

	public void SetLetterIndex(int col, int row, int letterIndex) {
		this.alphabetIndexes[col, row] = letterIndex;
	}

	public int GetLetterPoints(int col, int row) {
		return this.alphabet.GetLetterPoints(this.alphabetIndexes[col, row]);
	}
	
	public int GetWordPoints(List<Point2D> coordinatesList) {
		int sumPoints = 0;
		foreach (Point2D coordinates in coordinatesList) {
			sumPoints += GetLetterPoints(coordinates.GetX(), coordinates.GetY());
		}
		return sumPoints;
	}

	/// <summary>
	/// With swapRows true this swaps two rows of the [col, row] array, with false two columns.
	/// </summary>
	public void Swap(int index1, int index2, bool swapRows) {
		Swap<int>(this.alphabetIndexes, index1, index2, swapRows);
	}

	public List<int>[] ClearWord(List<Point2D> coordinatesList) {
		// Un array de listas, debido a que en cada columna pueden desaparecer un número diferente de letras
		List<int>[] cleanedCols = new List<int>[this.cols];

		foreach (Point2D coordinates in coordinatesList) {
			int x = coordinates.GetX();
			List<int> colList = cleanedCols[x];
			if (null == colList) {
				colList = new List<int>();
				cleanedCols[x] = colList;
			}
			// -1 is the empty marker that ShiftToBottom looks for.
			this.alphabetIndexes[x, coordinates.GetY()] = -1;

			int newLetterIndex = this.alphabet.GetRandomLetterIndex();
			// Inserting at the front keeps one new letter per cleared cell; ShiftToBottom then
			// writes list item k to row k.
			colList.Insert(0, newLetterIndex);
		}
		ShiftToBottom<int>(this.alphabetIndexes, cleanedCols, -1);

		// Entries for columns with no cleared cell stay null.
		return cleanedCols;
	}
	
	public override string ToString() {
		string gridContents = string.Empty;
		for (int row = 0; row < this.rows; row++) {
			for (int col = 0; col < this.cols; col++) {
				gridContents += this.GetLetter(col, row) + "\t";
			}
			gridContents += "\n";
		}
		return gridContents;
	}

	public static void Swap<E>(E[,] array, int index1, int index2, bool swapRows) {
		if (swapRows) {
			int cols = array.GetLength(0);
			for (int i = cols - 1; i >= 0; i--) {
				E tmp = array[i, index1];
				array[i, index1] = array[i, index2];
				array[i, index2] = tmp;
			}
		}
		else {
			int rows = array.GetLength(1);
			for (int i = rows - 1; i >= 0; i--) {
				E tmp = array[index1, i];
				array[index1, i] = array[index2, i];
				array[index2, i] = tmp;
			}
		}
	}

	public static void ShiftToBottom<E>(E[,] objectArray, List<E>[] newObjects, E nullValue) {
		int cols = objectArray.GetLength(0);
		for (int x = cols - 1; x >= 0; x--) {
			int lastRow = objectArray.GetLength(1) - 1;
			// insertionIndex is the bottom-most free row still to fill, or -1 until the scan meets
			// an empty cell.
			int insertionIndex = -1;
			for (int y = lastRow; y >= 0; y--) {
				E obj = objectArray[x, y];
				if ((null == obj) || (obj.Equals(nullValue))) {
					if (-1 == insertionIndex) {
						insertionIndex = y;
					}
				}
				else {
					if (insertionIndex >= 0) {
						// Example column, rows 0..4 = [A, B, -1, C, D]: the scan finds -1 at row
						// 2, moves B to row 2 and A to row 1, and leaves [A, A, B, C, D], since
						// old slots are not cleared. The second loop then writes a one-item new
						// list into row 0, giving [N, A, B, C, D].
						objectArray[x, insertionIndex--] = obj;
					}
				}
			}
		}
		for (int x = objectArray.GetLength(0) - 1; x >= 0; x--) {
			List<E> colList = newObjects[x];
			if (null != colList) {
				// A column's list needs as many items as that column had empty cells, or stale
				// copies stay in its top rows.
				for (int y = colList.Count - 1; y >= 0; y--) {
					objectArray[x, y] = colList[y];
				}
			}
		}
	}
}
