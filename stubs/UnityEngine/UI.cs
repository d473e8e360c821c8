// Stand-in for UnityEngine.UI, UnityEngine.Events and UnityEngine.EventSystems: values and
// listeners only; the player hands the pointer events and button clicks on.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text;
		public Color color;
	}

	public class Image : Behaviour {
		public Sprite overrideSprite;
	}

	public class Button : Behaviour {
		public UnityEvent onClick = new UnityEvent();
	}
}

namespace UnityEngine.Events {
	public delegate void UnityAction();

	public class UnityEvent {
		private List<UnityAction> listeners = new List<UnityAction>();

		public void AddListener(UnityAction call) {
			listeners.Add(call);
		}

		public void Invoke() {
			foreach (UnityAction listener in listeners.ToArray()) {
				listener();
			}
		}
	}
}

namespace UnityEngine.EventSystems {
	public class PointerEventData {
		public int pointerId;
		public Vector2 position;
	}

	public interface IPointerDownHandler {
		void OnPointerDown(PointerEventData eventData);
	}

	public interface IDragHandler {
		void OnDrag(PointerEventData eventData);
	}

	public interface IPointerUpHandler {
		void OnPointerUp(PointerEventData eventData);
	}
}
