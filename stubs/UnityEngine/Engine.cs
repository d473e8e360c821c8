// Stand-in for the Unity engine's player loop, scene loading, coroutines and input state: what
// the player (player/) and the tests drive. Not part of Unity's API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		internal static List<GameObject> roots = new List<GameObject>();
		internal static List<GameObject> toDestroy = new List<GameObject>();
		internal static string sceneName = string.Empty;
		internal static string sceneToLoad;
		private static Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
		private static List<Component> toStart = new List<Component>();
		private static List<Routine> routines = new List<Routine>();
		private static bool building;
		private static int frameCount;

		private class Routine {
			public MonoBehaviour owner;
			public IEnumerator enumerator;
			public float wait;
			public int frame;
		}

		public static void RegisterScene(string name, Action builder) {
			sceneBuilders[name] = builder;
		}

		// A template outside any scene: never woken or updated, not found by Find.
		public static GameObject Prefab(string name) {
			GameObject prefab = new GameObject(name);
			roots.Remove(prefab);
			prefab.isPrefab = true;
			return prefab;
		}

		// Forgets every object, as a new start of the player would, and reads PlayerPrefs anew.
		public static void Reset() {
			roots.Clear();
			toDestroy.Clear();
			toStart.Clear();
			routines.Clear();
			sceneName = string.Empty;
			sceneToLoad = null;
			Screen.fullScreen = true;
			PlayerPrefs.Reload();
		}

		// The mouse button state that Input gives until the next call.
		public static void SetButtons(bool down, bool up) {
			Input.buttonDown = down;
			Input.buttonUp = up;
		}

		// Every scene object, active or not, parents before children.
		public static List<GameObject> Objects() {
			List<GameObject> all = new List<GameObject>();
			foreach (GameObject root in roots.ToArray()) {
				AddTree(root.transform, all);
			}
			return all;
		}

		private static void AddTree(Transform transform, List<GameObject> all) {
			all.Add(transform.gameObject);
			foreach (Transform child in transform.children.ToArray()) {
				AddTree(child, all);
			}
		}

		// The components of type T on active objects (enabled, for behaviours).
		public static List<T> Active<T>() {
			List<T> found = new List<T>();
			foreach (GameObject gameObject in Objects()) {
				if (gameObject.activeInHierarchy) {
					foreach (Component component in gameObject.components.ToArray()) {
						if (component is T item && !(component is Behaviour behaviour && !behaviour.enabled)) {
							found.Add(item);
						}
					}
				}
			}
			return found;
		}

		public static void Frame(float deltaTime) {
			frameCount++;
			Time.deltaTime = deltaTime;
			for (int i = 0; i < toStart.Count; i++) {
				Component component = toStart[i];
				if (component.gameObject.destroyed) {
					toStart.RemoveAt(i--);
				}
				else if (component.gameObject.activeInHierarchy && !(component is Behaviour behaviour && !behaviour.enabled)) {
					toStart.RemoveAt(i--);
					component.started = true;
					// A Start written as an IEnumerator only has its enumerator made and dropped
					// here, so its body never runs; Unity runs such a Start as a coroutine.
					Call(component, "Start");
				}
			}
			// Each frame runs Start, Update, coroutine steps, then pending destroys and loads.
			// Unity also sends FixedUpdate, LateUpdate, OnEnable and OnDisable, which nothing here
			// sends.
			foreach (Component component in Active<Component>()) {
				if (component.started) {
					Call(component, "Update");
				}
			}
			foreach (Routine routine in routines.ToArray()) {
				// A coroutine stops here only when its owner is destroyed; in Unity, deactivating
				// the owner's object also stops it.
				if (routine.owner.gameObject.destroyed) {
					routines.Remove(routine);
				}
				else if (routine.frame != frameCount && (routine.wait -= deltaTime) <= 0.0001f && !Step(routine)) {
					routines.Remove(routine);
				}
			}
			foreach (GameObject gameObject in toDestroy.ToArray()) {
				DestroyNow(gameObject);
			}
			toDestroy.Clear();
			if (sceneToLoad != null) {
				string name = sceneToLoad;
				sceneToLoad = null;
				LoadScene(name);
			}
		}

		private static void LoadScene(string name) {
			if (!sceneBuilders.ContainsKey(name)) {
				Debug.Log("Scene '" + name + "' couldn't be loaded");
				return;
			}
			foreach (GameObject root in roots.ToArray()) {
				if (!root.kept) {
					DestroyNow(root);
				}
			}
			sceneName = name;
			building = true;
			try {
				sceneBuilders[name]();
			}
			finally {
				building = false;
			}
			foreach (GameObject root in roots.ToArray()) {
				Wake(root);
			}
		}

		private static void DestroyNow(GameObject gameObject) {
			if (gameObject.destroyed) {
				return;
			}
			foreach (Transform child in gameObject.transform.children.ToArray()) {
				DestroyNow(child.gameObject);
			}
			foreach (Component component in gameObject.components.ToArray()) {
				if (component.awoken) {
					Call(component, "OnDestroy");
				}
			}
			gameObject.destroyed = true;
			if (gameObject.transform.parent == null) {
				roots.Remove(gameObject);
			}
			else {
				gameObject.transform.parent.children.Remove(gameObject.transform);
			}
		}

		// Awake for each component not woken yet of an active object and its children.
		internal static void Wake(GameObject gameObject) {
			if (building || !gameObject.activeInHierarchy) {
				return;
			}
			foreach (Component component in gameObject.components.ToArray()) {
				Wake(component);
			}
			foreach (Transform child in gameObject.transform.children.ToArray()) {
				Wake(child.gameObject);
			}
		}

		internal static void Wake(Component component) {
			if (building || component.awoken) {
				return;
			}
			component.awoken = true;
			toStart.Add(component);
			Call(component, "Awake");
		}

		// Calls the script's parameterless method of that name, private ones included, and logs
		// what it throws, as Unity's player does.
		internal static void Call(object target, string methodName) {
			for (Type type = target.GetType(); type != typeof(Component) && type != null; type = type.BaseType) {
				MethodInfo method = type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (method != null) {
					try {
						method.Invoke(target, null);
					}
					catch (TargetInvocationException e) {
						Debug.Log(e.InnerException);
					}
					return;
				}
			}
		}

		internal static GameObject Clone(GameObject original, Vector3? position, Quaternion? rotation) {
			Dictionary<object, object> copies = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			bool wasBuilding = building;
			building = true;
			GameObject copy = CopyTree(original, null, copies);
			building = wasBuilding;
			// References inside the copied objects point to their copies, as in Unity.
			foreach (object item in copies.Values) {
				if (item is Component component && !(item is Transform)) {
					for (Type type = item.GetType(); type != typeof(Component); type = type.BaseType) {
						foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
							object value = field.GetValue(component);
							if (value != null && copies.TryGetValue(value, out object replacement)) {
								field.SetValue(component, replacement);
							}
						}
					}
				}
			}
			copy.name = original.name + "(Clone)";
			if (position.HasValue) {
				copy.transform.localPosition = position.Value;
				copy.transform.localRotation = rotation.Value;
			}
			Wake(copy);
			return copy;
		}

		private static GameObject CopyTree(GameObject original, Transform parent, Dictionary<object, object> copies) {
			GameObject copy = new GameObject(original.name);
			copy.active = original.active;
			copies[original] = copy;
			copies[original.transform] = copy.transform;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			copy.transform.localScale = original.transform.localScale;
			if (parent != null) {
				copy.transform.Attach(parent);
			}
			foreach (Component component in original.components) {
				if (!(component is Transform)) {
					// A memberwise copy: every field is copied, private ones too, and lists and
					// arrays stay shared with the original. Unity's Instantiate copies serialized
					// fields only and gives the copy its own collections.
					Component componentCopy = (Component) component.Copy();
					componentCopy.gameObject = copy;
					componentCopy.awoken = false;
					componentCopy.started = false;
					if (componentCopy is Renderer renderer && renderer.material != null) {
						renderer.material = new Material(renderer.material);
					}
					copy.components.Add(componentCopy);
					copies[component] = componentCopy;
				}
			}
			foreach (Transform child in original.transform.children) {
				CopyTree(child.gameObject, copy.transform, copies);
			}
			return copy;
		}

		// Runs to the first yield at once, then on from frame to frame.
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator enumerator) {
			Routine routine = new Routine { owner = owner, enumerator = enumerator, frame = frameCount };
			if (Step(routine)) {
				routines.Add(routine);
			}
			return new Coroutine();
		}

		private static bool Step(Routine routine) {
			try {
				if (!routine.enumerator.MoveNext()) {
					return false;
				}
			}
			catch (Exception e) {
				Debug.Log(e);
				return false;
			}
			// Only WaitForSeconds delays a step; any other yielded value, another coroutine
			// included, resumes on the next frame, whereas Unity waits for a yielded coroutine to
			// finish.
			routine.wait = routine.enumerator.Current is WaitForSeconds wait ? wait.seconds : 0;
			return true;
		}
	}
}
