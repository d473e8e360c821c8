using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;
using UnityEngine.UI;
using SimpleSQL;

/// <summary>
/// Main game controller.
/// </summary>
public class MainGameController : MonoBehaviour {
	// Constants
	private static float DEFAULT_SCALE = 0.5f;
	private static float SHRINK_FACTOR = 0.7f;
	/// <summary>
	/// Indexes into the alphabet string below; they must stay in ascending order, because
	/// GetLetterFrequencies walks them from the end in step with the letters.
	/// </summary>
	private static readonly int[] VOWELS_INDEXES = new int[] {
		0, // Α
		4, // Ε
		6, // Η
		8, // Ι
		14, // Ο
		19, // Υ
		23 // Ω
	};
	/// <summary>
	/// Static initializers run in textual order: frequencies must come before points, points before
	/// ALPHABET and COLORS, or those would read a null array.
	/// </summary>
	private static readonly float[] LETTER_FREQUENCIES = GetLetterFrequencies();
	private static int[] LETTER_POINTS = CalculatePointsFromFrequencies();
	// Added bonus to vowels so that games are easier. Also the points.
	private static readonly Alphabet ALPHABET = new Alphabet("ΑΒΓΔΕΖΗΘΙΚΛΜΝΞΟΠΡΣΤΥΦΧΨΩ", LETTER_POINTS, LETTER_FREQUENCIES);
	private static readonly Color[] COLORS = CalculateColorsFromPoints();
	private static readonly Color DEFAULT_CONNECTION_COLOR = new Color(1.0f, 1.0f, 1.0f, 0.4f);
	private static readonly Color LAST_CONNECTION_COLOR = new Color(1.0f, 0.0f, 0.0f, 0.4f);
	private static readonly Color DEFAULT_WORD_SCORE_COLOR = new Color(0.2f, 0.2f, 0.2f);
	private static readonly Color MEDIUM_WORD_SCORE_COLOR = new Color(0.7f, 0.7f, 0.0f);
	private static readonly Color BIG_WORD_SCORE_COLOR = new Color(0.8f, 0.2f, 0.2f);
	/// <summary>
	/// Indexed by letter count, so 1 letter reads 1.0 and 5 letters read 8.0. Words
	/// longer than the table use its last entry.
	/// </summary>
	private static readonly float[] BONUS_MULTIPLIER= new float[] {
		0.0f, // 0 letters is an invalid word
		1.0f, // 1 letter
		1.0f, // 2 letters
		2.0f, // 3 letters
		4.0f, // 4 letters
		8.0f, // 5 letter
		16.0f, // 6 letters
		32.0f, // 7 letters
		64.0f, // 8 letters
		128.0f, // 9 letters
		256.0f, // 10 letters
		512.0f, // 11 letters
		1024.0f, // 12 letters
		2048.0f, // 13 letters
		4096.0f, // 14 letters
		8192.0f, // 15 letters
		16384.0f // 16 letters
	};
	
	// Prefabs
	public SimpleSQLManager sqlManager;
	public Vector2 gridDimensions; // How many rows and columns it has
	public int startMoves;
	public Text scoreText;
	public Text highScoreText;
	public Text movesText;
	public Text wordScoreText;
	public Text wordText;
	public string bonusMovesMessage;
	public GameObject bonusMovesText;
	public string swapColumnsMessage;
	public string swapRowsMessage;
	public Text dialogScoreText;
	public GameObject finishDialog;
	public GameObject lettersGridObject;
	public GameObject arrowPrefab;
	public GameObject letterPrefab;
	public GameObject linePrefab;
	public float letterWidth; // The size of the square letter
	
	// Data
	private Vector2 gridDimensionsWorld; // How many rows and columns it has, in world coordinates
	private Vector2 gridTopLeftCoords; // The top left corner of the grid
	private LettersGrid lettersGrid;
	private GameObject[,] letterObjects;
	private List<Point2D> selectedLetters;
	private List<GameObject> connectionLines;
	private GameObject[] arrowsColumn;
	private GameObject[] arrowsRow;
	private int selectedArrowIndex;
	private bool rowSelected;
	public GameObject columnSelectionSprite;
	public GameObject rowSelectionSprite;
	private int score;
	private int highScore;
	private bool isGameDisabled;
	private List<LetterAnimationInfo> animatingLettersInfos;
	private List<LetterAnimationInfo> secondStepAnimatingLettersInfos;
	private enum SpecialAnimationState {
		NOT_ANIMATING, // There isn't a special animation going on
		STEP1, // The first step before the second step happens
		STEP2 // The second step, like when the letters fall down to fill in the gaps after clearing a word
	}
	private SpecialAnimationState specialAnimationState;
	
	/// <summary>
	/// Set on each new press and cleared once that press has acted, so a held drag does not act
	/// again on the same letter or arrow.
	/// </summary>
	private bool newMouseDown; // OnMouseClick() is called every frame even if it's just the same touch, because of OnMouseDrag()
	
	private void Awake() {
		AdMobHandler.SetBannerAdVisible(true);
		if (PlayerPrefs.HasKey("GameState")) {
			// A saved game replaces the grid, the score and the move count; startMoves then holds
			// the moves left rather than the inspector value.
			GameStateIO.GameState gameState = GameStateIO.LoadGameState(ALPHABET);
			lettersGrid = gameState.GetLettersGrid();
			score = gameState.GetScore();
			startMoves = gameState.GetMoves();
		}
		else {
			lettersGrid = new LettersGrid((int) gridDimensions.x, (int) gridDimensions.y, ALPHABET);
		}
		// The visual arrays are always sized from gridDimensions, so a saved grid must have the
		// same dimensions.
		letterObjects = new GameObject[(int) gridDimensions.x, (int) gridDimensions.y];
		selectedLetters = new List<Point2D>();
		connectionLines = new List<GameObject>();
		// arrowsColumn holds one arrow per row (left of the grid) and arrowsRow one per column
		// (above it), as CreateArrowSprite places them.
		arrowsColumn = new GameObject[(int) gridDimensions.y];
		arrowsRow = new GameObject[(int) gridDimensions.x];
		selectedArrowIndex = -1;
		animatingLettersInfos = new List<LetterAnimationInfo>();
		secondStepAnimatingLettersInfos = new List<LetterAnimationInfo>();
		specialAnimationState = SpecialAnimationState.NOT_ANIMATING;
		
		gridDimensionsWorld = new Vector2(gridDimensions.x * letterWidth, gridDimensions.y * letterWidth);
		// Centre of the top-left cell, with the grid centred on the origin. For example, 5 columns
		// 1 unit wide give x = -2.
		gridTopLeftCoords = new Vector2(-1 * (gridDimensions.x - 1) * letterWidth, (gridDimensions.y - 1) * letterWidth) / 2.0f;
		for (int col = 0; col < gridDimensions.x; col++) {
			arrowsRow[col] = CreateArrowSprite(col, false);
			for (int row = 0; row < gridDimensions.y; row++) {
				letterObjects[col, row] = CreateLetterSprite(col, row);
			}
		}
		for (int row = (int) gridDimensions.y - 1; row >= 0; row--) {
			arrowsColumn[row] = CreateArrowSprite(row, true);
		}
		// Score
		scoreText.text = score + string.Empty;
		// The best stored entry, if any, seeds the high score; a resumed score above it then
		// replaces it.
		List<HighScore> highScores = HighScoresIO.GetHighScores(false);
		if (highScores.Count > 0) {
			highScore = highScores[0].GetScore();
		}
		if (score > highScore) {
			highScore = score;
		}
		highScoreText.text = highScore + string.Empty;
		UpdateMovesText();
		// Word score
		wordScoreText.text = string.Empty;
		wordText.text = string.Empty;
	}
	
	private void OnDestroy() {
		AdMobHandler.SetBannerAdVisible(false);
	}
	
	private void Update() {
		// i is stepped back after each removal so the next entry is not skipped.
		for (int i = 0; i < animatingLettersInfos.Count; i++) {
			LetterAnimationInfo letterAnimationInfo = animatingLettersInfos[i];
			if (letterAnimationInfo.IsAnimating()) {
				letterAnimationInfo.Animate();
			}
			// Can't put an 'else', because the animation may end after one frame. This happens on fast computers.
			if (!letterAnimationInfo.IsAnimating()) {
				animatingLettersInfos.RemoveAt(i--);
				if (animatingLettersInfos.Count == 0) {
					// When step one finishes, the queued second step becomes the active list. The
					// loop stops here because the list was just replaced.
					if (specialAnimationState == SpecialAnimationState.STEP1) {
						animatingLettersInfos.AddRange(secondStepAnimatingLettersInfos);
						secondStepAnimatingLettersInfos.Clear();
						specialAnimationState = SpecialAnimationState.STEP2;
						break;
					}
					else if (specialAnimationState == SpecialAnimationState.STEP2) {
						// Input is accepted again only after step two has also finished.
						specialAnimationState = SpecialAnimationState.NOT_ANIMATING;
					}
				}
			}
		}
	}
	
	public void OnMouseDown(Vector3 worldCoordinates) {
		if (specialAnimationState != SpecialAnimationState.NOT_ANIMATING || isGameDisabled) {
			return;
		}
		newMouseDown = true;
	}
	
	/// <summary>
	/// Used for connecting the letters with a line.
	/// </summary>
	public void OnMouseDrag(Vector3 worldCoordinates) {
		if (specialAnimationState != SpecialAnimationState.NOT_ANIMATING || isGameDisabled) {
			return;
		}
		Point2D letterAtCoordinates = GetLetterFromWorldCoordinates(worldCoordinates);
		if (letterAtCoordinates != null) {
			// A negative coordinate is an arrow; an arrow acts only on the first contact of a
			// press, not while the finger passes over it.
			if (letterAtCoordinates.GetX() < 0 || letterAtCoordinates.GetY() < 0) {
				if (newMouseDown) {
					OnMouseClick(worldCoordinates, dontClearIfNotNeighbors: true);
					newMouseDown = false;
				}
			}
			else {
				// Find distance from center of letter
				GameObject letterObject = letterObjects[letterAtCoordinates.GetX(), letterAtCoordinates.GetY()];
				// While an arrow is selected, dragging over letters does nothing; a fresh press on
				// a letter still acts.
				if (newMouseDown || selectedArrowIndex < 0) {
					if (selectedLetters.Count == 0 || !letterAtCoordinates.Equals(selectedLetters[selectedLetters.Count - 1])) {
						Vector3 ccBegin = letterObject.transform.position;
						Vector3 difference = worldCoordinates - ccBegin;
						float epsilon = letterWidth / 8.0f;
						// During a drag a letter is taken only near its centre or along its centre
						// lines, so passing a diagonal corner does not pick up a neighbour by
						// mistake.
						if (newMouseDown || (((Vector2) difference).magnitude < letterWidth * 0.3f || Mathf.Abs(difference.x) < epsilon || Mathf.Abs(difference.y) < epsilon)) {
							// A drag adds only neighbours of the last letter; only a fresh press
							// may clear the word and start anew.
							OnMouseClick(worldCoordinates, dontClearIfNotNeighbors: !newMouseDown);
							if (newMouseDown) {
								newMouseDown = false;
							}
						}
					}
				}
			}
		}
	}
	
	public void OnMouseClick(Vector3 worldCoordinates) {
		OnMouseClick(worldCoordinates, dontClearIfNotNeighbors: false);
	}
	
	/// <summary>
	/// Raises the mouse click event.
	/// </summary>
	/// <param name="worldCoordinates">World coordinates.</param>
	/// <param name="dontClearIfNotNeighbors">If set to <c>true</c>, and the letter clicked is not a neighbor of the last selected, nothing changes.</param>
	private void OnMouseClick(Vector3 worldCoordinates, bool dontClearIfNotNeighbors) {
		if (specialAnimationState != SpecialAnimationState.NOT_ANIMATING || isGameDisabled) {
			return;
		}
		Point2D letterAtCoordinates = GetLetterFromWorldCoordinates(worldCoordinates);
		if (letterAtCoordinates != null) { // Clicked on an existing letter
			// Column -1 is the arrow strip left of the grid, whose arrows pick rows.
			if (letterAtCoordinates.GetX() == -1) { // Row arrow
				if (selectedArrowIndex == -1) { // No arrow already selected
					ClearSelectedLetters();
					SelectArrow(letterAtCoordinates.GetY(), true);
				}
				else if (rowSelected) { // Another row arrow is selected
					if (selectedArrowIndex != letterAtCoordinates.GetY()) {
						SwapArrows(selectedArrowIndex, letterAtCoordinates.GetY(), true);
					}
					else { // Clicked on the same arrow twice, deselect
						ClearSelectedArrow();
					}
				}
				else { // Some column arrow was selected
					ClearSelectedArrow();
					SelectArrow(letterAtCoordinates.GetY(), true);
				}
			}
			else if (letterAtCoordinates.GetY() == -1) { // Column arrow
				if (selectedArrowIndex == -1) { // No arrow already selected
					ClearSelectedLetters();
					SelectArrow(letterAtCoordinates.GetX(), false);
				}
				else if (!rowSelected) { // Another column arrow is selected
					if (selectedArrowIndex != letterAtCoordinates.GetX()) {
						SwapArrows(selectedArrowIndex, letterAtCoordinates.GetX(), false);
					}
					else { // Clicked on the same arrow twice, deselect
						ClearSelectedArrow();
					}
				}
				else { // Some row arrow was selected
					ClearSelectedArrow();
					SelectArrow(letterAtCoordinates.GetX(), false);
				}
			}
			else {
				if (selectedLetters.Count != 0) {
					Point2D lastSelectedLetter = selectedLetters[selectedLetters.Count - 1];
					int indexInSelectedLetters = selectedLetters.IndexOf(letterAtCoordinates);
					if (indexInSelectedLetters >= 0) { // Clicked on already selected letter
						if (indexInSelectedLetters == selectedLetters.Count - 1) { // Clicked on last selected letter
							if (indexInSelectedLetters == 0) { // Only one letter is selected
								ClearSelectedLetters();
							}
							else { // More than one letter is selected
								AcceptSelectedWord();
							}
						}
						else { // Clicked on another already selected letter
							// Going back to an earlier letter trims every letter after it and
							// keeps that letter as the last.
							ClearSelectedLetters(indexInSelectedLetters + 1, false);
						}
					}
					else if (IsNeighbor(letterAtCoordinates, lastSelectedLetter)) { // Clicked on another one letter
						SelectLetter(letterAtCoordinates);
					}
					else { // Clicked on letter, not on last selected and not neighbor
						if (!dontClearIfNotNeighbors) {
							ClearSelectedLetters();
							SelectLetter(letterAtCoordinates);
						}
					}
				}
				else { // No letter was already selected before
					SelectLetter(letterAtCoordinates);
				}
			}
		}
		else {
			// A touch outside the grid and its arrow strips drops any selection.
			ClearSelectedLettersAndArrow();
		}
	}
	
	public void AcceptSelectedWord() {
		// A word is accepted only when it is in the dictionary table and has at least two letters.
		if (SelectedWordExists()) {
			SoundBase.PlaySound(SoundBase.Instance.clearWord);
			string word = GetWord();
			int wordScore = GetWordScore();
			HighScoresIO.AddHighScore(new HighScore(word, wordScore), true);
			score += wordScore;
			scoreText.text = score + string.Empty;
			if (score > highScore) {
				highScore = score;
				highScoreText.text = highScore + string.Empty;
			}
			// Special word length for extra moves
			int extraMoves = word.Length - 6;
			if (extraMoves > 0) {
				startMoves += extraMoves;
				bonusMovesText.GetComponent<Text>().text = "+" + extraMoves + " " + bonusMovesMessage;
				StartCoroutine(ShowBonusMovesMessage());
			}
			startMoves--;
			UpdateMovesText();
			// The grid model changes first and the state is saved before the sprites are rebuilt,
			// so the saved game already reflects the cleared word.
			List<int>[] shiftedLettersIndexes = lettersGrid.ClearWord(selectedLetters);
			GameStateIO.SaveGameState(new GameStateIO.GameState(lettersGrid, score, startMoves));
			// Add new letters and animations
			List<GameObject>[] shiftedLetters = new List<GameObject>[lettersGrid.GetColumns()];
			// ClearWord returns, per column, the refilled rows, with null for untouched columns.
			// New sprites start at scale zero and grow in the second animation step.
			for (int col = shiftedLettersIndexes.Length - 1; col >= 0; col--) {
				List<int> rowsInThisColumn = shiftedLettersIndexes[col];
				if (rowsInThisColumn != null) {
					shiftedLetters[col] = new List<GameObject>();
					for (int row = 0; row < rowsInThisColumn.Count; row++) {
						GameObject newLetterSprite = CreateLetterSprite(col, row);
						newLetterSprite.transform.localScale = Vector3.zero;
						shiftedLetters[col].Add(newLetterSprite);
						LetterAnimationInfo letterAnimationInfo = new LetterAnimationInfo(newLetterSprite, DEFAULT_SCALE, false);
						secondStepAnimatingLettersInfos.Add(letterAnimationInfo);
					}
				}
			}
			// Step one shrinks the cleared letters and lets the rest fall; the new letters grow
			// only after that.
			specialAnimationState = SpecialAnimationState.STEP1;
			// Clear letters
			ClearSelectedLetters(0, true);
			// Shift letters
			LettersGrid.ShiftToBottom<GameObject>(letterObjects, shiftedLetters, null);
			// Shift animation
			int rows = lettersGrid.GetRows();
			// After the shift, every row in a touched column below the new letters is animated
			// down to its own row position.
			for (int col = lettersGrid.GetColumns() - 1; col >= 0; col--) {
				List<GameObject> shiftedLettersInThisColumn = shiftedLetters[col];
				if (shiftedLettersInThisColumn != null) {
					for (int rowToShift = rows - 1; rowToShift >= shiftedLettersInThisColumn.Count; rowToShift--) {
						LetterAnimationInfo letterAnimationInfo = new LetterAnimationInfo(letterObjects[col, rowToShift], gridTopLeftCoords.y - (letterWidth * rowToShift));
						AddAnimatingLetterInfo(letterAnimationInfo);
					}
				}
			}
			// Check game finished
			CheckGameFinished();
		}
	}
	
	public void ClearSelectedLettersAndArrow() {
		ClearSelectedLetters();
		ClearSelectedArrow();
	}
	
	public int GetScore() {
		return score;
	}
	
	/// <summary>
	/// Selects an arrow
	/// </summary>
	/// <param name="index">The index of the desired row or column.</param>
	/// <param name="isRow">Whether the desired arrows are row arrows (True) or column arrows (False).</param>
	private void SelectArrow(int index, bool isRow) {
		selectedArrowIndex = index;
		rowSelected = isRow;
		wordText.text = isRow ? swapRowsMessage : swapColumnsMessage;
		GameObject selectionSprite;
		if (isRow) {
			selectionSprite = rowSelectionSprite;
			// Change size
			UtilsUnity.ScaleSpriteRenderer(selectionSprite.GetComponent<SpriteRenderer>(), new Vector2(gridDimensionsWorld.x, letterWidth));
			// Change position
			selectionSprite.transform.localPosition = new Vector3(0, ((gridDimensionsWorld.y - letterWidth) / 2.0f) - (index * letterWidth), selectionSprite.transform.localPosition.z);
			// Row arrows sit in arrowsColumn; the chosen arrow shrinks to show it is selected.
			AddAnimatingLetterInfo(new LetterAnimationInfo(arrowsColumn[index], DEFAULT_SCALE * SHRINK_FACTOR, false));
		}
		else {
			selectionSprite = columnSelectionSprite;
			// Change size
			UtilsUnity.ScaleSpriteRenderer(selectionSprite.GetComponent<SpriteRenderer>(), new Vector2(letterWidth, gridDimensionsWorld.y));
			// Change position
			selectionSprite.transform.localPosition = new Vector3(-((gridDimensionsWorld.x - letterWidth) / 2.0f) + (index * letterWidth), 0, selectionSprite.transform.localPosition.z);
			// Column arrows sit in arrowsRow.
			AddAnimatingLetterInfo(new LetterAnimationInfo(arrowsRow[index], DEFAULT_SCALE * SHRINK_FACTOR, false));
		}
		selectionSprite.SetActive(true);
	}
	
	/// <summary>
	/// Clears the selected arrow after a swap.
	/// </summary>
	private void ClearSelectedArrowAfterSwap() {
		wordText.text = string.Empty;
		if (rowSelected) {
			// The arrow is restored in the second step, after the swap animation's first step
			// ends.
			secondStepAnimatingLettersInfos.Add(new LetterAnimationInfo(arrowsColumn[selectedArrowIndex], DEFAULT_SCALE, false));
			rowSelectionSprite.SetActive(false);
		}
		else {
			secondStepAnimatingLettersInfos.Add(new LetterAnimationInfo(arrowsRow[selectedArrowIndex], DEFAULT_SCALE, false));
			columnSelectionSprite.SetActive(false);
		}
		selectedArrowIndex = -1;
	}
	
	private void ClearSelectedArrow() {
		wordText.text = string.Empty;
		if (selectedArrowIndex != -1) {
			if (rowSelected) {
				AddAnimatingLetterInfo(new LetterAnimationInfo(arrowsColumn[selectedArrowIndex], DEFAULT_SCALE, false));
				rowSelectionSprite.SetActive(false);
			}
			else {
				AddAnimatingLetterInfo(new LetterAnimationInfo(arrowsRow[selectedArrowIndex], DEFAULT_SCALE, false));
				columnSelectionSprite.SetActive(false);
			}
			selectedArrowIndex = -1;
		}
	}
	
	/// <summary>
	/// Swaps two row or column arrows
	/// </summary>
	/// <param name="index1">First index.</param>
	/// <param name="index2">Second index.</param>
	/// <param name="isRow">Whether the arrows are row (True) or column (False).</param>
	private void SwapArrows(int index1, int index2, bool isRow) {
		SoundBase.PlaySound(SoundBase.Instance.buttonClick);
		// Every swap costs one move, just like a word.
		startMoves--;
		UpdateMovesText();
		specialAnimationState = SpecialAnimationState.STEP1;
		if (isRow) {
			// Animate arrows
			AddAnimatingLetterInfo(new LetterAnimationInfo(arrowsColumn[index2], DEFAULT_SCALE * SHRINK_FACTOR, false));
			// The target arrow shrinks in step one and returns to normal size in step two.
			secondStepAnimatingLettersInfos.Add(new LetterAnimationInfo(arrowsColumn[index2], DEFAULT_SCALE, false));
			// Animate letters
			for (int col = lettersGrid.GetColumns() - 1; col >= 0; col--) {
				GameObject letter1 = letterObjects[col, index1];
				GameObject letter2 = letterObjects[col, index2];
				AddAnimatingLetterInfo(new LetterAnimationInfo(letter1, 0, false));
				AddAnimatingLetterInfo(new LetterAnimationInfo(letter2, 0, false));
				// Positions are read before the arrays are swapped, so each letter moves into the
				// other's old place.
				secondStepAnimatingLettersInfos.Add(new LetterAnimationInfo(letter1, DEFAULT_SCALE, letter2.transform.localPosition, false));
				secondStepAnimatingLettersInfos.Add(new LetterAnimationInfo(letter2, DEFAULT_SCALE, letter1.transform.localPosition, false));
			}
		}
		else {
			// Animate arrows
			AddAnimatingLetterInfo(new LetterAnimationInfo(arrowsRow[index2], DEFAULT_SCALE * SHRINK_FACTOR, false));
			secondStepAnimatingLettersInfos.Add(new LetterAnimationInfo(arrowsRow[index2], DEFAULT_SCALE, false));
			// Animate letters
			for (int row = lettersGrid.GetRows() - 1; row >= 0; row--) {
				GameObject letter1 = letterObjects[index1, row];
				GameObject letter2 = letterObjects[index2, row];
				AddAnimatingLetterInfo(new LetterAnimationInfo(letter1, 0, false));
				AddAnimatingLetterInfo(new LetterAnimationInfo(letter2, 0, false));
				secondStepAnimatingLettersInfos.Add(new LetterAnimationInfo(letter1, DEFAULT_SCALE, letter2.transform.localPosition, false));
				secondStepAnimatingLettersInfos.Add(new LetterAnimationInfo(letter2, DEFAULT_SCALE, letter1.transform.localPosition, false));
			}
		}
		// Swap letters
		lettersGrid.Swap(index1, index2, isRow);
		GameStateIO.SaveGameState(new GameStateIO.GameState(lettersGrid, score, startMoves));
		LettersGrid.Swap(letterObjects, index1, index2, isRow);
		// Swap arrows
		ClearSelectedArrowAfterSwap();
		// Check game finished
		CheckGameFinished();
	}
	
	private void SelectLetter(Point2D letterCoords) {
		ClearSelectedArrow();
		selectedLetters.Add(letterCoords);
		GameObject letterObject = letterObjects[letterCoords.GetX(), letterCoords.GetY()];
		AddAnimatingLetterInfo(new LetterAnimationInfo(letterObject, DEFAULT_SCALE * SHRINK_FACTOR, false));
		if (selectedLetters.Count > 1) {
			// Add line for connection
			Vector3 currentLetterPosition = letterObject.transform.localPosition;
			Point2D previousLetter = selectedLetters[selectedLetters.Count - 2];
			int diffX = letterCoords.GetX() - previousLetter.GetX();
			int diffY = letterCoords.GetY() - previousLetter.GetY();
			// The line sits halfway between the two letters. Rows grow downward on screen, so the
			// y offset is added.
			GameObject lineObject = Instantiate(linePrefab, new Vector3(currentLetterPosition.x - (letterWidth * diffX / 2.0f), currentLetterPosition.y + (letterWidth * diffY / 2.0f), currentLetterPosition.z),
				new Quaternion());
			float angle;
			// Product 1 means a down-right or up-left step and -1 the other diagonal; otherwise
			// the step is straight.
			int orientationRelation = diffX * diffY;
			if (orientationRelation == 1) {
				angle = -45;
			}
			else if (orientationRelation == -1) {
				angle = 45;
			}
			else if (diffX == 0) {
				angle = 90;
			}
			else { // if (diffY == 0)
				angle = 0;
			}
			lineObject.transform.Rotate(new Vector3(0, 0, angle));
			// Only the newest line uses the highlight colour; the one before it returns to normal.
			lineObject.GetComponent<SpriteRenderer>().color = LAST_CONNECTION_COLOR;
			// Change the previous line color back to normal
			if (connectionLines.Count > 0) {
				connectionLines[connectionLines.Count - 1].GetComponent<SpriteRenderer>().color = DEFAULT_CONNECTION_COLOR;
			}
			// Parent to move along with grid
			UtilsUnity.SetParent(lineObject, lettersGridObject);
			connectionLines.Add(lineObject);
		}
		UpdateSelectedWordText();
	}
	
	private void ClearSelectedLetters() {
		ClearSelectedLetters(0, false);
	}
	
	private void ClearSelectedLetters(int endIndex, bool destroyLetters) {
		while (selectedLetters.Count > endIndex) {
			int currentIndex = selectedLetters.Count - 1;
			Point2D letterCoords = selectedLetters[currentIndex];
			GameObject letter = letterObjects[letterCoords.GetX(), letterCoords.GetY()];
			// Remove connection line
			if (connectionLines.Count > 0) {
				GameObject lineToRemove = connectionLines[connectionLines.Count - 1];
				connectionLines.RemoveAt(connectionLines.Count - 1);
				Destroy(lineToRemove);
				// When the last letter to remove is reached, the line that is now last takes the
				// highlight colour again.
				if (connectionLines.Count > 0 && selectedLetters.Count == endIndex + 1) {
					connectionLines[connectionLines.Count - 1].GetComponent<SpriteRenderer>().color = LAST_CONNECTION_COLOR;
				}
			}
			// Remove letter
			selectedLetters.RemoveAt(currentIndex);
			// Destroyed letters leave null slots that ShiftToBottom fills; the sprites shrink to
			// zero before removal.
			if (destroyLetters) {
				letterObjects[letterCoords.GetX(), letterCoords.GetY()] = null;
				AddAnimatingLetterInfo(new LetterAnimationInfo(letter, 0, true));
			}
			else {
				AddAnimatingLetterInfo(new LetterAnimationInfo(letter, DEFAULT_SCALE, false));
			}
		}
		UpdateSelectedWordText();
	}
	
	private bool SelectedWordExists() {
		if (sqlManager == null || selectedLetters.Count <= 1) {
			return false;
		}
		string query = "SELECT count(*) Value FROM dictionary WHERE word=?;";
		// count(*) always returns one row, so indexing it at zero is sound.
		SimpleSQLInteger result = sqlManager.Query<SimpleSQLInteger>(query, new object[] { GetWord() })[0];
		return result.Value > 0;
	}
	
	/// <summary>
	/// Checks whether the game has ended. Call this after each turn.
	/// </summary>
	private void CheckGameFinished() {
		// Only exactly zero ends the game; every action takes one move and checks straight after.
		if (startMoves == 0) {
			// The saved game is cleared so the next session starts fresh; the final score is
			// stored under the current date.
			GameStateIO.ClearGameState();
			SoundBase.PlaySound(SoundBase.Instance.win);
			isGameDisabled = true;
			HighScoresIO.AddHighScore(new HighScore(string.Format("{0:yyyy-MM-dd}", DateTime.Now), score), false);
			// Show final score
			dialogScoreText.text = score + string.Empty;
			finishDialog.SetActive(true);
		}
	}
	
	/// <summary>
	/// Adds the word score to the text box.
	/// </summary>
	private void UpdateSelectedWordText() {
		wordText.text = GetWord();
		if (SelectedWordExists()) {
			wordScoreText.text = "(" + GetWordScore() + ")";
			float bonusMultiplier = GetBonusMultiplier();
			if (bonusMultiplier > 1.0f) {
				wordScoreText.text += (" [" + (int) bonusMultiplier + "x]");
				// Colour follows word length once the multiplier exceeds 1: up to 4 letters
				// default, 5 to 6 medium, 7 and more big.
				if (selectedLetters.Count <= 4) {
					wordScoreText.color = DEFAULT_WORD_SCORE_COLOR;
				}
				else if (selectedLetters.Count <= 6) {
					wordScoreText.color = MEDIUM_WORD_SCORE_COLOR;
				}
				else {
					wordScoreText.color = BIG_WORD_SCORE_COLOR;
				}
			}
			else {
				wordScoreText.color = DEFAULT_WORD_SCORE_COLOR;
			}
		}
		else {
			wordScoreText.text = string.Empty;
			wordScoreText.color = DEFAULT_WORD_SCORE_COLOR;
		}
	}
	
	private void UpdateMovesText() {
		movesText.text = startMoves + string.Empty;
		// Five or fewer moves left are shown in the warning colour.
		if (startMoves <= 5) {
			movesText.color = BIG_WORD_SCORE_COLOR;
		}
		else {
			movesText.color = DEFAULT_WORD_SCORE_COLOR;
		}
	}
	
	private IEnumerator ShowBonusMovesMessage() {
		bonusMovesText.SetActive(true);
		yield return new WaitForSeconds(3f);
		bonusMovesText.SetActive(false);
	}
	
	private void AddAnimatingLetterInfo(LetterAnimationInfo letterAnimationInfo) {
		// An equal entry is removed first, so each entry stays in the list once, at its end.
		animatingLettersInfos.Remove(letterAnimationInfo);
		animatingLettersInfos.Add(letterAnimationInfo);
	}
	
	/// <summary>
	/// Instantiates a new arrow sprite.
	/// </summary>
	/// <returns>The arrow sprite.</returns>
	/// <param name="index">Row or column index.</param>
	/// <param name="zeroCol">Whether the arrow is placed left of the grid (row arrow) or above it (column arrow).</param>
	private GameObject CreateArrowSprite(int index, bool zeroCol) {
		GameObject arrowSprite;
		if (zeroCol) {
			arrowSprite = Instantiate(arrowPrefab, new Vector3(gridTopLeftCoords.x - letterWidth, gridTopLeftCoords.y - (letterWidth * index), 0), new Quaternion());
		}
		else {
			arrowSprite = Instantiate(arrowPrefab, new Vector3(gridTopLeftCoords.x + (letterWidth * index), gridTopLeftCoords.y + letterWidth, 0), new Quaternion());
			arrowSprite.transform.Rotate(new Vector3(0, 0, -90));
		}
		// Parent to move along with grid
		UtilsUnity.SetParent(arrowSprite, lettersGridObject);
		return arrowSprite;
	}
	
	/// <summary>
	/// Instantiates a new letter sprite.
	/// </summary>
	/// <returns>The letter sprite.</returns>
	/// <param name="col">Column.</param>
	/// <param name="row">Row.</param>
	private GameObject CreateLetterSprite(int col, int row) {
		GameObject letterSprite = Instantiate(letterPrefab, new Vector3(gridTopLeftCoords.x + (letterWidth * col), gridTopLeftCoords.y - (letterWidth * row), 0), new Quaternion());
		// Parent to move along with grid
		UtilsUnity.SetParent(letterSprite, lettersGridObject);
		// Set letter text
		TextMesh mainLetter = letterSprite.transform.GetChild(0).GetComponent<TextMesh>();
		mainLetter.text = lettersGrid.GetLetter(col, row) + string.Empty;
		int letterPoints = lettersGrid.GetLetterPoints(col, row);
		TextMesh bottomPoints = letterSprite.transform.GetChild(1).GetComponent<TextMesh>();
		bottomPoints.text = letterPoints + string.Empty;
		letterSprite.GetComponent<SpriteRenderer>().color = COLORS[lettersGrid.GetLetterIndex(col, row)];
		return letterSprite;
	}
	
	private int GetWordScore() {
		int wordScore = lettersGrid.GetWordPoints(selectedLetters);
		// Letter points times the length multiplier, truncated. For example, 4 letters worth 30
		// give 30 × 4 = 120.
		wordScore = (int) (wordScore * GetBonusMultiplier());
		return wordScore;
	}
	
	private float GetBonusMultiplier() {
		int multiplierIndex = selectedLetters.Count;
		float multiplier;
		if (multiplierIndex < BONUS_MULTIPLIER.Length) {
			multiplier = BONUS_MULTIPLIER[multiplierIndex];
		}
		else {
			multiplier = BONUS_MULTIPLIER[BONUS_MULTIPLIER.Length - 1];
		}
		return multiplier;
	}
	
	/// <summary>
	/// Returns true if point1 is at most one step away from point2, diagonals included.
	/// </summary>
	private bool IsNeighbor(Point2D point1, Point2D point2) {
		int distanceX = Mathf.Abs(point1.GetX() - point2.GetX());
		int distanceY = Mathf.Abs(point1.GetY() - point2.GetY());
		return distanceX <= 1 && distanceY <= 1;
	}
	
	/// <summary>
	/// Returns the letter of the world coordinates parameter
	/// </summary>
	/// <param name="coordinates">Coordinates.</param>
	private Point2D GetLetterFromWorldCoordinates(Vector3 coordinates) {
		// World coordinates are not 0 at the left up corner of screen, shift them to that direction
		Vector3 gridCoordinates = lettersGridObject.transform.position;
		// Converts to cell units measured from the grid's top-left corner, with y growing
		// downward, so -1 to 0 is the arrow strip.
		Vector2 coordsFromTop = new Vector2(-gridCoordinates.x + coordinates.x + gridDimensionsWorld.x / 2, gridCoordinates.y - coordinates.y + gridDimensionsWorld.y / 2) / letterWidth;
		// Check bounds
		if (coordsFromTop.x < -1.0f || coordsFromTop.x >= gridDimensions.x || coordsFromTop.y < -1.0f || coordsFromTop.y >= gridDimensions.y) {
			return null;
		}
		// The cast truncates toward zero; shifting by one first makes -0.5 map to -1 rather than
		// 0.
		int col = (int) (coordsFromTop.x + 1.0f) - 1;
		int row = (int) (coordsFromTop.y + 1.0f) - 1;
		// The corner cell where both arrow strips meet holds nothing.
		if (col == -1 && row == -1) {
			return null;
		}
		return new Point2D(col, row);
	}
	
	private string GetWord() {
		string word = string.Empty;
		foreach (Point2D point2d in selectedLetters) {
			word += lettersGrid.GetLetter(point2d.GetX(), point2d.GetY());
		}
		return word;
	}
	
	/// <summary>
	/// Returns the letter frequencies with the vowel probabilities added.
	/// </summary>
	private static float[] GetLetterFrequencies() {
		float[] letterFrequencies = new float[] {
			0.11773444f, // Α
			0.008303062f, // Β
			0.01724737f, // Γ
			0.015708031f, // Δ
			0.08648701f, // Ε
			0.010240173f, // Ζ
			0.0294858f, // Η
			0.0114995735f, // Θ
			0.08311597f, // Ι
			0.042545095f, // Κ
			0.031745046f, // Λ
			0.041291587f, // Μ
			0.06458086f, // Ν
			0.0072135674f, // Ξ
			0.09839104f, // Ο
			0.034005724f, // Π
			0.049738757f, // Ρ
			0.08109288f, // Σ
			0.07023104f, // Τ
			0.04798413f, // Υ
			0.0117026f, // Φ
			0.010701481f, // Χ
			0.002310679f, // Ψ
			0.026644068f // Ω
		};
		// Add bonus to vowels so that the game is easier
		float sumVowels = 0f;
		foreach (int vowelIndex in VOWELS_INDEXES) {
			sumVowels += letterFrequencies[vowelIndex];
		}
		// The vowel frequencies are summed above; this is the remaining share.
		float sumConsonants = 1 - sumVowels;
		float vowelRelation = 1.1f;
		// Vowels grow by 10% and the rest are scaled so the total stays the same: 1.1·V + k·(1 −
		// V) = 1.
		float consonantRelation = (1 - (vowelRelation * (1 - sumConsonants))) / sumConsonants;
		int j = VOWELS_INDEXES.Length - 1;
		for (int i = letterFrequencies.Length - 1; i >= 0; i--) {
			// Both walks go from the end, so j always points at the next vowel at or below i.
			if (i == VOWELS_INDEXES[j]) {
				letterFrequencies[i] *= vowelRelation;
				j--;
			}
			else {
				letterFrequencies[i] *= consonantRelation;
			}
		}
		return letterFrequencies;
	}
	
	/// <summary>
	/// Returns the letter points, calculated from the letter frequencies.
	/// </summary>
	private static int[] CalculatePointsFromFrequencies() {
		int[] points = new int[LETTER_FREQUENCIES.Length];
		for (int i = LETTER_FREQUENCIES.Length - 1; i >= 0; i--) {
			float frequency = LETTER_FREQUENCIES[i];
			// Rarer letters score more: under 2% score 40, under 4% score 20, under 7% score 10,
			// otherwise 5.
			if (frequency < 0.02) {
				points[i] = 40;
			}
			else if (frequency < 0.04) {
				points[i] = 20;
			}
			else if (frequency < 0.07) {
				points[i] = 10;
			}
			else {
				points[i] = 5;
			}
		}
		return points;
	}
	
	private static Color[] CalculateColorsFromPoints() {
		Color[] colors = new Color[LETTER_POINTS.Length];
		for (int i = LETTER_POINTS.Length - 1; i >= 0; i--) {
			int points = LETTER_POINTS[i];
			// One colour per point tier, matching the four values CalculatePointsFromFrequencies
			// gives.
			if (points <= 5) {
				colors[i] = new Color(0.6f, 1f, 0.6f);
			}
			else if (points <= 10) {
				colors[i] = new Color(0.6f, 0.8f, 1f);
			}
			else if (points <= 20) {
				colors[i] = new Color(1f, 1f, 0.6f);
			}
			else {
				colors[i] = new Color(1f, 0.6f, 0.6f);
			}
		}
		return colors;
	}
	// A helper class containing just one int
	private class SimpleSQLInteger {
		/// <summary>
		/// Matches the column alias "Value" in the count query, so the row maps onto this property.
		/// </summary>
		public int Value { get; set; }
	}
}
