// Stand-in for Unity's static services: Time, Input, Screen, Debug, Random, Mathf, Application,
// SceneManager, PlayerPrefs, Resources, Caching, WWW and the coroutine types.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;

namespace UnityEngine {
	public static class Time {
		public static float deltaTime { get; internal set; }
	}

	public static class Input {
		internal static bool buttonDown;
		internal static bool buttonUp;

		/// <summary>
		/// The button name is ignored: every button reads the one shared flag, unlike Unity, which
		/// keeps a state for each named button.
		/// </summary>
		public static bool GetButtonDown(string buttonName) => buttonDown;

		public static bool GetButtonUp(string buttonName) => buttonUp;
	}

	public static class Screen {
		public static bool fullScreen { get; set; } = true;
	}

	public static class Debug {
		public static void Log(object message) {
			Console.WriteLine(message);
		}
	}

	public static class Random {
		private static System.Random random = new System.Random();

		public static float value => (float) random.NextDouble();
	}

	public static class Mathf {
		public static int Abs(int value) => Math.Abs(value);

		public static float Abs(float value) => Math.Abs(value);

		public static float Pow(float f, float p) => (float) Math.Pow(f, p);
	}

	public static class Application {
		/// <summary>
		/// Only logs the URL, where Unity opens it in the system's browser.
		/// </summary>
		public static void OpenURL(string url) {
			Debug.Log("OpenURL " + url);
		}

		public static void LoadLevel(string name) {
			SceneManagement.SceneManager.LoadScene(name);
		}
	}

	// Ints, floats and strings as invariant text, one key=value a line.
	public static class PlayerPrefs {
		private static Dictionary<string, string> values;

		private static Dictionary<string, string> Values {
			get {
				if (values == null) {
					values = new Dictionary<string, string>();
					if (File.Exists(FilePath)) {
						foreach (string line in File.ReadAllLines(FilePath)) {
							int separator = line.IndexOf('=');
							if (separator > 0) {
								values[line.Substring(0, separator)] = line.Substring(separator + 1);
							}
						}
					}
				}
				return values;
			}
		}

		private static string FilePath {
			get {
				string path = Environment.GetEnvironmentVariable("PLAYERPREFS");
				return string.IsNullOrEmpty(path) ? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "PlayerPrefs.txt") : path;
			}
		}

		internal static void Reload() {
			values = null;
		}

		public static int GetInt(string key, int defaultValue = 0) {
			return Values.TryGetValue(key, out string value) && int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int result) ? result : defaultValue;
		}

		public static float GetFloat(string key, float defaultValue = 0) {
			return Values.TryGetValue(key, out string value) && float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out float result) ? result : defaultValue;
		}

		public static string GetString(string key, string defaultValue = "") {
			return Values.TryGetValue(key, out string value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value) {
			Values[key] = value.ToString(CultureInfo.InvariantCulture);
		}

		public static void SetFloat(string key, float value) {
			Values[key] = value.ToString("R", CultureInfo.InvariantCulture);
		}

		public static void SetString(string key, string value) {
			Values[key] = value;
		}

		public static bool HasKey(string key) {
			return Values.ContainsKey(key);
		}

		public static void DeleteKey(string key) {
			Values.Remove(key);
		}

		// Clears every key, in memory and in the file.
		public static void DeleteAll() {
			Values.Clear();
			Save();
		}

		public static void Save() {
			string directory = Path.GetDirectoryName(Path.GetFullPath(FilePath));
			Directory.CreateDirectory(directory);
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in Values) {
				lines.Add(pair.Key + "=" + pair.Value);
			}
			File.WriteAllLines(FilePath, lines);
		}
	}

	// The art is missing: a texture is a blank one named by its path.
	public static class Resources {
		/// <summary>
		/// Any path gives a blank 100 by 100 texture named by the path, even one with no asset
		/// behind it, where Unity returns null; a type that a Texture2D can't be cast to gives
		/// null.
		/// </summary>
		public static T Load<T>(string path) where T : Object {
			if (typeof(T).IsAssignableFrom(typeof(Texture2D))) {
				return (T) (Object) new Texture2D(100, 100) { name = path };
			}
			return null;
		}
	}

	public static class Caching {
		public static bool ready => true;
	}

	// Reads a file: or http: URL's bytes at once; the texture is a blank one named by the URL.
	public class WWW : IDisposable {
		private static HttpClient client = new HttpClient();
		private string url;

		/// <summary>
		/// The whole file or response is read before the constructor returns, and texture is a
		/// blank one rather than the downloaded image; Unity's WWW downloads in the background and
		/// decodes its texture from the bytes.
		/// </summary>
		public WWW(string url) {
			this.url = url;
			try {
				Uri uri = new Uri(url);
				if (uri.IsFile) {
					bytes = File.ReadAllBytes(uri.LocalPath);
				}
				else if (uri.Scheme == "http" || uri.Scheme == "https") {
					bytes = client.GetByteArrayAsync(uri).Result;
				}
				else {
					error = "Unsupported URL " + url;
				}
			}
			catch (Exception e) {
				error = e.GetBaseException().Message;
			}
		}

		public byte[] bytes { get; private set; }
		public string error { get; private set; }
		public Texture2D texture => new Texture2D(100, 100) { name = url };

		public void Dispose() {
			bytes = null;
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public class Coroutine {
	}
}

namespace UnityEngine.SceneManagement {
	public struct Scene {
		public string name { get; internal set; }
	}

	// A load acts at the end of the frame.
	public static class SceneManager {
		public static void LoadScene(string sceneName) {
			Engine.sceneToLoad = sceneName;
		}

		public static Scene GetActiveScene() {
			return new Scene { name = Engine.sceneName };
		}
	}
}
