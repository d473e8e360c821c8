// The scenes, built as Unity's scene files would hold them: objects, components, inspector
// values and the buttons' wiring. No game logic.
using System.Collections.Generic;
using SimpleSQL;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Each builder runs inside Engine's scene load while Awake is held back, and objects are woken
/// only after the builder returns. So every field set below, even one set after its AddComponent,
/// is in place before any Awake runs.
/// </summary>
public static class Scenes {
	private const string DATABASE_FILE = "data/Database.sql";
	private const string STORE_URL = "https://store.example.com/app";
	private const string SHARE_IMAGE_URL = "https://example.com/share.png";

	public static void Register() {
		Engine.RegisterScene("Home", Home);
		Engine.RegisterScene("MainGame", MainGame);
		Engine.RegisterScene("HighScores", HighScores);
		Engine.RegisterScene("SimpleTable", SimpleTable);
	}

	/// <summary>
	/// The object starts as a root at the origin, and SetParent keeps that world position, so the
	/// local position set next is relative to the parent: points at (0.3, -0.3) under a letter
	/// clone at (2, 1) shows at (2.3, 0.7).
	/// </summary>
	private static GameObject Make(string name, GameObject parent, float x, float y, bool active = true) {
		GameObject gameObject = new GameObject(name);
		if (parent != null) {
			gameObject.transform.SetParent(parent.transform);
		}
		gameObject.transform.localPosition = new Vector3(x, y);
		// An inactive object and its children are not woken or updated, and the player's commands
		// and screen skip them until SetActive(true) is called on it.
		gameObject.SetActive(active);
		return gameObject;
	}

	/// <summary>
	/// The text starts empty unless given, and Player.Screen skips empty texts, so a label appears
	/// only once its text is set.
	/// </summary>
	private static Text Label(string name, GameObject parent, float x, float y, string text = "") {
		Text label = Make(name, parent, x, y).AddComponent<Text>();
		label.text = text;
		return label;
	}

	/// <summary>
	/// The object's name is what the player's click command matches, and the listener is its whole
	/// wiring. It has no text, so it shows only in the buttons line.
	/// </summary>
	private static GameObject Button(string name, GameObject parent, float x, float y, UnityAction action) {
		GameObject gameObject = Make(name, parent, x, y);
		gameObject.AddComponent<Button>().onClick.AddListener(action);
		return gameObject;
	}

	// A close child of a dialog, hiding it.
	private static void CloseButton(string name, GameObject dialog, float x, float y) {
		GameObject close = Make(name, dialog, x, y);
		close.AddComponent<CloseParentDialog>();
		close.AddComponent<Button>().onClick.AddListener(close.AddComponent<CloseDialogButtonAction>().CloseParentDialogButtonAction);
	}

	/// <summary>
	/// Player.Screen names an image by the texture behind its override sprite, so these names are
	/// what it prints.
	/// </summary>
	private static Texture2D Blank(string name) {
		return new Texture2D(100, 100) { name = name };
	}

	private static AudioClip Clip(string name) {
		return new AudioClip { name = name };
	}

	/// <summary>
	/// Every scene calls this anew. The templates are prefabs outside the scene, so they are never
	/// woken and the next load doesn't remove them; only the AudioInitializer object belongs to the
	/// scene.
	/// </summary>
	private static void Audio() {
		GameObject soundBase = Engine.Prefab("SoundBase");
		soundBase.AddComponent<AudioSource>();
		SoundBase sound = soundBase.AddComponent<SoundBase>();
		sound.buttonClick = Clip("buttonClick");
		sound.clearWord = Clip("clearWord");
		sound.win = Clip("win");
		soundBase.AddComponent<DontDestroy>();
		GameObject musicBase = Engine.Prefab("MusicBase");
		musicBase.AddComponent<AudioSource>();
		musicBase.AddComponent<MusicBase>();
		musicBase.AddComponent<DontDestroy>();
		AudioInitializer audioInitializer = Make("AudioInitializer", null, 0, 0).AddComponent<AudioInitializer>();
		audioInitializer.soundBasePrefab = soundBase;
		audioInitializer.musicBasePrefab = musicBase;
	}

	private static void Home() {
		Audio();
		GameObject home = Make("Home", null, 0, 0);
		HomeScreenButtonsActions actions = home.AddComponent<HomeScreenButtonsActions>();
		actions.androidRateUrl = STORE_URL;
		// The event's one listener is ShowRateUsDialog, the same method the rateus button calls.
		PeriodicActionTriggerCounter counter = home.AddComponent<PeriodicActionTriggerCounter>();
		counter.playerPrefsKey = "RateUs";
		counter.triggersBetweenActions = 3;
		counter.daysBeforeRestartingAfterUserResponse = 30;
		counter.maxActions = 0;
		counter.OnActionTriggered = new UnityEvent();
		counter.OnActionTriggered.AddListener(actions.ShowRateUsDialog);

		// Dialogs are built inactive, so their texts and buttons stay off the screen and out of
		// reach of click until something shows them.
		GameObject rateUsDialog = Make("RateUsDialog", null, 0, 0, false);
		Label("rateUsText", rateUsDialog, 0, 1, "Σας αρέσει το παιχνίδι; Βαθμολογήστε το!");
		Button("rate", rateUsDialog, -1, 0, actions.RateButtonAction);
		CloseButton("later", rateUsDialog, 1, 0);
		actions.rateUsDialog = rateUsDialog;

		GameObject settingsDialog = Make("SettingsDialog", null, 0, 0, false);
		// This component lives on the inactive dialog, so its Awake waits until the dialog is
		// first set active, and its Start waits for the frame after. The settings button can still
		// call ShowSettingsDialog before then.
		SettingsButtonsActions settings = settingsDialog.AddComponent<SettingsButtonsActions>();
		settings.musicTexture = Blank("music");
		settings.mutedMusicTexture = Blank("music-muted");
		settings.soundTexture = Blank("sound");
		settings.mutedSoundTexture = Blank("sound-muted");
		// Each Image sits on the object of the button whose action is wired next to it, so while
		// the dialog is open the screen lists images named music and sound.
		settings.muteMusicImage = Button("music", settingsDialog, -1, 0, settings.ToggleMusicVolume).AddComponent<Image>();
		settings.muteSoundImage = Button("sound", settingsDialog, 1, 0, settings.ToggleSoundVolume).AddComponent<Image>();
		CloseButton("close", settingsDialog, 0, -1);

		// These four roots make the buttons line at start, listed in order of creation, not by
		// their y.
		Button("play", null, 0, 1, actions.PlayButtonAction);
		Button("scores", null, 0, 0, actions.HighScoresButtonAction);
		Button("rateus", null, 0, -1, actions.ShowRateUsDialog);
		Button("settings", null, 0, -2, settings.ShowSettingsDialog);
	}

	private static void MainGame() {
		Audio();
		// The camera stub gives back the screen point unchanged, so tap and drag coordinates are
		// world coordinates.
		Camera camera = Make("Camera", null, 0, 0).AddComponent<Camera>();
		GameObject database = Make("Database", null, 0, 0);
		// Each load of this scene makes a new manager, which builds its own database from the
		// script at its first query, so a reload starts again from the script's data.
		database.AddComponent<SimpleSQLManager>().databaseFile = DATABASE_FILE;

		GameObject grid = Make("Grid", null, 0, 0);
		GameObject rowSelection = Make("RowSelection", grid, 0, 0, false);
		rowSelection.AddComponent<SpriteRenderer>().sprite = UtilsUnity.CreateSpriteFromTexture(Blank("selection"));
		GameObject columnSelection = Make("ColumnSelection", grid, 0, 0, false);
		columnSelection.AddComponent<SpriteRenderer>().sprite = UtilsUnity.CreateSpriteFromTexture(Blank("selection"));

		// A prefab with two text children. A clone gets "(Clone)" only on its root, so its texts
		// print as letter and points, at the clone's position plus each child's offset.
		GameObject letter = Engine.Prefab("Letter");
		letter.AddComponent<SpriteRenderer>().sprite = UtilsUnity.CreateSpriteFromTexture(Blank("letter"));
		Make("letter", letter, 0, 0).AddComponent<TextMesh>();
		Make("points", letter, 0.3f, -0.3f).AddComponent<TextMesh>();
		GameObject arrow = Engine.Prefab("Arrow");
		arrow.AddComponent<SpriteRenderer>().sprite = UtilsUnity.CreateSpriteFromTexture(Blank("arrow"));
		GameObject line = Engine.Prefab("Line");
		line.AddComponent<SpriteRenderer>().sprite = UtilsUnity.CreateSpriteFromTexture(Blank("line"));

		GameObject main = Make("MainGame", null, 0, 0);
		MainGameController controller = main.AddComponent<MainGameController>();
		GameTouchController touch = main.AddComponent<GameTouchController>();
		MainGameButtonsActions actions = main.AddComponent<MainGameButtonsActions>();
		main.AddComponent<BackButtonAction>();
		touch.mainGameController = controller;
		touch.mainCamera = camera;
		controller.sqlManager = database.GetComponent<SimpleSQLManager>();
		controller.gridDimensions = new Vector2(5, 5);
		controller.letterWidth = 1;
		controller.startMoves = 20;
		controller.lettersGridObject = grid;
		controller.rowSelectionSprite = rowSelection;
		controller.columnSelectionSprite = columnSelection;
		controller.letterPrefab = letter;
		controller.arrowPrefab = arrow;
		controller.linePrefab = line;
		// These labels start empty, so the screen shows them only once the controller sets them.
		// Their y of 5 puts them in the screen's top row, sorted by x.
		controller.scoreText = Label("score", null, -3, 5);
		controller.highScoreText = Label("best", null, 0, 5);
		controller.movesText = Label("moves", null, 3, 5);
		controller.wordText = Label("word", null, -2, 4);
		controller.wordScoreText = Label("wordScore", null, 1, 4);
		controller.bonusMovesMessage = "κινήσεις μπόνους!";
		controller.bonusMovesText = Label("bonusMoves", null, 0, -3.5f).gameObject;
		controller.bonusMovesText.SetActive(false);
		controller.swapRowsMessage = "Διάλεξε γραμμή για ανταλλαγή";
		controller.swapColumnsMessage = "Διάλεξε στήλη για ανταλλαγή";

		GameObject finishDialog = Make("FinishDialog", null, 0, 0, false);
		Label("finishText", finishDialog, 0, 1, "Τέλος παιχνιδιού! Σκορ:");
		controller.dialogScoreText = Label("finalScore", finishDialog, 0, 0.5f);
		Button("again", finishDialog, -1, -1, actions.PlayAgainButtonAction);
		Button("leave", finishDialog, 0, -1, actions.HomeButtonActionWithAd);
		Button("share", finishDialog, 1, -1, actions.ShareScoreButtonAction);
		controller.finishDialog = finishDialog;

		GameObject helpDialog = Make("HelpDialog", null, 0, 0, false);
		GameObject pages = Make("pages", helpDialog, 0, 0);
		// page1 is active and page2 is not, so at first the dialog shows only the first help text.
		// Both labels sit at world (0, 1).
		Label("help1", Make("page1", pages, 0, 1), 0, 0, "Σύρε το δάχτυλο πάνω από γειτονικά γράμματα για να σχηματίσεις μια λέξη και πάτα ξανά το τελευταίο γράμμα για να την κρατήσεις.");
		Label("help2", Make("page2", pages, 0, 1, false), 0, 0, "Πάτα δύο βέλη γραμμών ή στηλών για να τις ανταλλάξεις. Κάθε λέξη και κάθε ανταλλαγή κοστίζει μία κίνηση· λέξεις 7 γραμμάτων και πάνω δίνουν κινήσεις μπόνους.");
		Button("prev", helpDialog, -1, -1, actions.HelpPrev);
		Button("next", helpDialog, 1, -1, actions.HelpNext);
		CloseButton("ok", helpDialog, 0, -2);
		actions.helpDialog = helpDialog;
		actions.pagesParent = pages;

		GameObject yesNoDialog = Make("YesNoDialog", null, 0, 0, false);
		Label("question", yesNoDialog, 0, 1, "Να εγκαταλείψεις το παιχνίδι;");
		Button("yes", yesNoDialog, -1, 0, actions.HomeButtonAction);
		CloseButton("no", yesNoDialog, 1, 0);
		actions.yesNoDialog = yesNoDialog;
		actions.androidStoreUrl = STORE_URL;
		actions.shareImageUrl = SHARE_IMAGE_URL;

		Button("accept", null, -2, -4, controller.AcceptSelectedWord);
		Button("clear", null, -1, -4, controller.ClearSelectedLettersAndArrow);
		Button("help", null, 1, -4, actions.HelpButtonAction);
		Button("home", null, 2, -4, actions.ShowYesNoDialog);
	}

	private static void HighScores() {
		Audio();
		GameObject row = Engine.Prefab("HighScore");
		Make("rank", row, -4, 0).AddComponent<TextMesh>();
		Make("description", row, -2, 0).AddComponent<TextMesh>();
		Make("score", row, 2, 0).AddComponent<TextMesh>();
		GameObject share = Make("share", row, 4, 0);
		share.AddComponent<HighScoreInfo>();
		HighScoreMouseHandler handler = share.AddComponent<HighScoreMouseHandler>();
		handler.androidStoreUrl = STORE_URL;
		handler.shareImageUrl = SHARE_IMAGE_URL;
		MouseHandlerColors colors = share.AddComponent<MouseHandlerColors>();
		colors.mouseExitColor = new Color(0.5f, 0.5f, 0.5f);
		colors.mouseOverColor = new Color(1, 1, 1);
		colors.mouseClickColor = new Color(1, 1, 0);
		// Engine's cloning gives each row clone its own copy of this material, so a change to one
		// row's material leaves the others' alone.
		Make("frame", share, 0, 0).AddComponent<Renderer>().material = new Material();

		// The rows' parent sits at y 4; the row template itself is a prefab and never appears on
		// screen.
		GameObject table = Make("Table", null, 0, 4);
		HighScoresController controller = Make("HighScores", null, 0, 0).AddComponent<HighScoresController>();
		controller.highScorePrefab = row;
		controller.parentOfGameObjects = table;
		controller.highScoreHeight = 1;

		Button("games", null, -2, 5, controller.DisplayGamesHighScores);
		Button("words", null, 0, 5, controller.DisplayWordsHighScores);
		GameObject back = Make("back", null, 2, 5);
		back.AddComponent<Button>().onClick.AddListener(back.AddComponent<BackButtonAction>().ClickAction);
	}

	private static void SimpleTable() {
		GameObject database = Make("Database", null, 0, 0);
		database.AddComponent<SimpleSQLManager>().databaseFile = DATABASE_FILE;
		GameObject simpleTable = Make("SimpleTable", null, 0, 0);
		SimpleTable table = simpleTable.AddComponent<SimpleTable>();
		table.dbManager = database.GetComponent<SimpleSQLManager>();
		// The output goes to a GUIText on the same object, one of the three text kinds
		// Player.Screen prints, under the name SimpleTable.
		table.outputText = simpleTable.AddComponent<GUIText>();
	}
}
