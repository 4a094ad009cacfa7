// Stand-in for Unity's UI (not Unity's code): texts and images hold what was set; buttons keep
// their click listeners, which the host invokes.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public RectTransform rectTransform => transform as RectTransform;
	}
	public class Text : Graphic
	{
		public string text = "";
	}
	public class Image : Graphic
	{
		public Sprite sprite;
		public float fillAmount = 1f;
	}
	public class Button : MonoBehaviour
	{
		public class ButtonClickedEvent
		{
			readonly List<Action> _listeners = new List<Action>();
			public void AddListener(Action call) => _listeners.Add(call);
			public void RemoveAllListeners() => _listeners.Clear();
			public void Invoke() { foreach (Action a in new List<Action>(_listeners)) a(); }
		}
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}
}
