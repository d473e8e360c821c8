// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): plain objects whose life cycle Engine drives. No drawing.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Object {
		public virtual string name { get; set; }

		internal Object Copy() {
			return (Object) MemberwiseClone();
		}

		// Acts at the end of the frame, children with their object.
		public static void Destroy(Object obj) {
			// Only GameObjects are queued; a component or asset passed here stays, whereas Unity
			// destroys it.
			if (obj is GameObject gameObject) {
				Engine.toDestroy.Add(gameObject);
			}
		}

		public static T Instantiate<T>(T original) where T : Object {
			return (T) (Object) Engine.Clone(original as GameObject, null, null);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
			return (T) (Object) Engine.Clone(original as GameObject, position, rotation);
		}

		public static void DontDestroyOnLoad(Object target) {
			// A component is ignored here; Unity keeps the component's object instead.
			if (target is GameObject gameObject) {
				gameObject.kept = true;
			}
		}
	}

	public class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool isPrefab;
		internal bool kept;
		internal bool destroyed;

		public GameObject(string name) {
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.roots.Add(this);
		}

		public Transform transform { get; }

		public bool activeSelf => active;

		// Prefab templates live outside any scene and are never active.
		public bool activeInHierarchy => active && !destroyed && (transform.parent == null ? !isPrefab : transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value) {
			// No OnEnable or OnDisable is sent, unlike Unity.
			active = value;
			if (value) {
				Engine.Wake(this);
			}
		}

		public T GetComponent<T>() {
			foreach (Component component in components) {
				if (component is T found) {
					return found;
				}
			}
			return default(T);
		}

		public T AddComponent<T>() where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			if (activeInHierarchy) {
				Engine.Wake(component);
			}
			return component;
		}

		public void SendMessage(string methodName) {
			// Unlike Unity, a message that no component receives gives no error.
			foreach (Component component in components.ToArray()) {
				Engine.Call(component, methodName);
			}
		}

		public static GameObject Find(string name) {
			foreach (GameObject gameObject in Engine.Objects()) {
				// The name is matched whole; Unity reads a name with '/' as a path.
				if (gameObject.name == name && gameObject.activeInHierarchy) {
					return gameObject;
				}
			}
			return null;
		}
	}

	public class Component : Object {
		internal bool awoken;
		internal bool started;

		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component {
		public bool enabled { get; set; } = true;

		public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
	}

	public class MonoBehaviour : Behaviour {
		public Coroutine StartCoroutine(IEnumerator routine) {
			return Engine.StartCoroutine(this, routine);
		}
	}

	// Rotation and scale are kept but not applied to positions.
	public class Transform : Component {
		private Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

		public Vector3 position {
			get => parentTransform == null ? localPosition : parentTransform.position + localPosition;
			set => localPosition = parentTransform == null ? value : value - parentTransform.position;
		}

		public Transform parent { get => parentTransform; set => SetParent(value); }

		public int childCount => children.Count;

		public Transform GetChild(int index) {
			return children[index];
		}

		// Keeps the world position.
		public void SetParent(Transform newParent) {
			Vector3 worldPosition = position;
			Attach(newParent);
			position = worldPosition;
		}

		internal void Attach(Transform newParent) {
			if (parentTransform == null) {
				Engine.roots.Remove(gameObject);
			}
			else {
				parentTransform.children.Remove(this);
			}
			parentTransform = newParent;
			if (newParent == null) {
				Engine.roots.Add(gameObject);
			}
			else {
				newParent.children.Add(this);
			}
		}

		public void Rotate(Vector3 eulers) {
			localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
		}
	}
}
