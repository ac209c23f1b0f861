// Stand-in for Unity's UI, which is not on these machines: the controls the scripts set and the host clicks.
using System;

namespace UnityEngine.UI
{
	public class Toggle : MonoBehaviour
	{
		public bool isOn;
	}

	public class Image : MonoBehaviour
	{
		public Color color = new Color(1, 1, 1);
	}

	public class Text : MonoBehaviour
	{
		public string text = "";
	}

	public class Button : MonoBehaviour
	{
		public readonly ButtonClickedEvent onClick = new ButtonClickedEvent();

		// A tap: only while the button's object is active in the hierarchy.
		public bool Click()
		{
			if (!gameObject.activeInHierarchy) return false;
			onClick.Invoke();
			return true;
		}

		public class ButtonClickedEvent
		{
			Action listeners;

			public void AddListener(Action call) { listeners += call; }
			public void Invoke() { if (listeners != null) listeners(); }
		}
	}
}
