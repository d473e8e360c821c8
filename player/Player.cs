// The start: stands in for Unity's player. Loads a scene, reads commands from standard input,
// runs two seconds of frames after each and prints the screen. No game logic.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Player {
	/// <summary>
	/// Game time per frame; 60 frames of 1/30 s make the two seconds that follow each command.
	/// </summary>
	private const float FRAME_TIME = 1f / 30;
	private const int SECONDS_FRAMES = 60;
	/// <summary>
	/// Longest move between two drag events, in screen units: a drag of length 1 makes ceil(1 /
	/// 0.1) = 10 events.
	/// </summary>
	private const float DRAG_STEP = 0.1f;

	public static void Main(string[] args) {
		Console.OutputEncoding = Encoding.UTF8;
		Console.Write(Start(args.Length > 0 ? args[0] : "Home"));
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit") {
			Console.Write(Command(line));
		}
	}

	// Starts anew, as a new run of the player: loads the scene and returns the screen.
	public static string Start(string scene) {
		Engine.Reset();
		Scenes.Register();
		SceneManager.LoadScene(scene);
		Engine.Frame(0);
		return RunFrames(SECONDS_FRAMES);
	}

	public static string Command(string line) {
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) {
			return string.Empty;
		}
		// Words after the first become numbers, with a dot as the decimal sign. Any other word
		// becomes NaN, which the test below refuses, so tap 1 x answers with the command list.
		float[] numbers = words.Skip(1).Select(word => float.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out float number) ? number : float.NaN).ToArray();
		// tap takes one X Y point and drag takes two or more: drag 0 0 1 0 2 1 is three points,
		// while five numbers are refused.
		if ((words[0] == "tap" && numbers.Length == 2 || words[0] == "drag" && numbers.Length >= 4 && numbers.Length % 2 == 0) && !numbers.Any(float.IsNaN)) {
			Touch(numbers);
		}
		else if (words[0] == "click" && words.Length == 2) {
			Button button = Engine.Active<Button>().FirstOrDefault(found => found.name == words[1]);
			if (button == null) {
				return "no active button " + words[1] + "\n";
			}
			button.onClick.Invoke();
		}
		else if (words[0] == "mouse" && words.Length == 2 && int.TryParse(words[1], out int index)) {
			// Numbered from 1, top row first and left to right within a row, which is the order
			// the screen lists texts in.
			List<GameObjectMouseHandler> handlers = Engine.Active<GameObjectMouseHandler>().OrderBy(handler => ScreenOrder(handler.transform.position)).ToList();
			if (index < 1 || index > handlers.Count) {
				return "no object " + words[1] + " with a mouse handler\n";
			}
			Mouse(handlers[index - 1].gameObject);
		}
		else {
			return "commands: tap X Y | drag X1 Y1 X2 Y2 ... | click NAME | mouse N | quit\n";
		}
		// Only an accepted command runs frames; the messages above return with the game unchanged.
		return RunFrames(SECONDS_FRAMES);
	}

	// A touch pressed at the first point, moved through the others in small steps and lifted at
	// the last.
	private static void Touch(float[] points) {
		// Every active handler gets every event, with no test of whether the point lies over it.
		Vector2 position = new Vector2(points[0], points[1]);
		foreach (IPointerDownHandler handler in Engine.Active<IPointerDownHandler>()) {
			handler.OnPointerDown(new PointerEventData { position = position });
		}
		Engine.Frame(FRAME_TIME);
		for (int i = 2; i < points.Length; i += 2) {
			Vector2 from = position;
			Vector2 to = new Vector2(points[i], points[i + 1]);
			// Takes enough steps that none is longer than DRAG_STEP: (0, 0) to (0.25, 0) gives
			// ceil(2.5) = 3 steps, at x 0.083, 0.167 and 0.25. A zero-length segment still sends
			// one drag.
			int steps = Math.Max(1, (int) Math.Ceiling(new Vector2(to.x - from.x, to.y - from.y).magnitude / DRAG_STEP));
			for (int step = 1; step <= steps; step++) {
				position = new Vector2(from.x + (to.x - from.x) * step / steps, from.y + (to.y - from.y) * step / steps);
				foreach (IDragHandler handler in Engine.Active<IDragHandler>()) {
					handler.OnDrag(new PointerEventData { position = position });
				}
				Engine.Frame(FRAME_TIME);
			}
		}
		foreach (IPointerUpHandler handler in Engine.Active<IPointerUpHandler>()) {
			handler.OnPointerUp(new PointerEventData { position = position });
		}
		Engine.Frame(FRAME_TIME);
	}

	// The mouse onto the object, a click there, and away.
	private static void Mouse(GameObject target) {
		target.SendMessage("OnMouseEnter");
		target.SendMessage("OnMouseOver");
		Engine.Frame(FRAME_TIME);
		// Down and up fall on separate frames, each with an OnMouseOver, so the object sees the
		// press and the release one frame apart. Both are cleared before OnMouseExit, since Input
		// keeps the last state given.
		Engine.SetButtons(true, false);
		target.SendMessage("OnMouseOver");
		Engine.Frame(FRAME_TIME);
		Engine.SetButtons(false, true);
		target.SendMessage("OnMouseOver");
		Engine.Frame(FRAME_TIME);
		Engine.SetButtons(false, false);
		target.SendMessage("OnMouseExit");
		Engine.Frame(FRAME_TIME);
	}

	private static string RunFrames(int count) {
		for (int i = 0; i < count; i++) {
			Engine.Frame(FRAME_TIME);
		}
		return Screen();
	}

	private static (double, double) ScreenOrder(Vector3 position) {
		// Tuples compare y first, negated so that higher sorts first and rounded to two decimals
		// so float noise doesn't split a row; then x, left to right.
		return (-Math.Round(position.y, 2), Math.Round(position.x, 2));
	}

	private static string Number(float value) {
		return Math.Round(value, 2).ToString("0.##", CultureInfo.InvariantCulture);
	}

	// The scene's name, the texts top to bottom then left to right, the images and the buttons.
	public static string Screen() {
		StringBuilder screen = new StringBuilder("== " + SceneManager.GetActiveScene().name + "\n");
		List<(Vector3 position, string line)> texts = new List<(Vector3, string)>();
		foreach (Component component in Engine.Active<Component>()) {
			// Texts of the three kinds; null or empty ones are skipped, so a label shows only once
			// its text is set.
			string text = component is Text uiText ? uiText.text : component is TextMesh textMesh ? textMesh.text : component is GUIText guiText ? guiText.text : null;
			if (!string.IsNullOrEmpty(text)) {
				Vector3 position = component.transform.position;
				texts.Add((position, Number(position.x) + " " + Number(position.y) + " " + component.name + ": " + text));
			}
		}
		foreach ((Vector3 position, string line) text in texts.OrderBy(text => ScreenOrder(text.position))) {
			screen.Append(text.line).Append('\n');
		}
		foreach (Image image in Engine.Active<Image>()) {
			screen.Append("image " + image.name + ": " + (image.overrideSprite == null ? "none" : image.overrideSprite.texture.name) + "\n");
		}
		screen.Append("buttons: " + string.Join(" ", Engine.Active<Button>().Select(button => button.name)) + "\n");
		return screen.ToString();
	}
}
