// Stand-in for Unity's UI (UnityEngine.UI: Image, Text, Button) and event data
// (UnityEngine.EventSystems): only the members the scripts and the host call. Nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI {
	public class Image : Component {
		public Color color = Color.white;
		public Sprite sprite;
	}

	public class Text : Component {
		public string text;
	}

	public class Button : Component {
		ButtonClickedEvent clicked = new ButtonClickedEvent();

		// Each button its own: a clone starts with no listeners.
		public ButtonClickedEvent onClick { get { return clicked; } }

		public class ButtonClickedEvent {
			List<Action> listeners = new List<Action>();

			public void AddListener(Action call) { listeners.Add(call); }

			public void Invoke() {
				foreach (Action call in listeners.ToArray()) call();
			}
		}
	}
}

namespace UnityEngine.EventSystems {
	public class BaseEventData { }

	public class PointerEventData : BaseEventData {
		public Vector2 delta;
	}
}
