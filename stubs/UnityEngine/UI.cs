// Stand-in for the Unity engine's UI (UnityEngine.UI, UnityEngine.Events, CanvasGroup): texts,
// images, buttons with their click event, canvas groups and the raycaster, as plain state. The host
// hears every text that is set through Text.TextSet.

namespace UnityEngine
{
	public class CanvasGroup : Behaviour
	{
		public float alpha { get; set; } = 1f;
		public bool blocksRaycasts { get; set; } = true;
	}
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		private UnityAction _listeners;

		public void AddListener(UnityAction call)
		{
			_listeners += call;
		}

		public void RemoveAllListeners()
		{
			_listeners = null;
		}

		public void Invoke()
		{
			if (_listeners != null)
			{
				_listeners();
			}
		}
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color { get; set; } = new Color(1, 1, 1, 1);

		public RectTransform rectTransform
		{
			get { return (RectTransform)transform; }
		}
	}

	public class Text : Graphic
	{
		private string _text = string.Empty;

		public static event System.Action<Text> TextSet;

		public int fontSize { get; set; } = 14;

		public string text
		{
			get { return _text; }
			set
			{
				_text = value;
				if (TextSet != null)
				{
					TextSet(this);
				}
			}
		}
	}

	public class Image : Graphic
	{
		public float fillAmount { get; set; } = 1f;
		public Sprite sprite { get; set; }
		public Sprite overrideSprite { get; set; }
	}

	public class Button : Behaviour
	{
		public class ButtonClickedEvent : Events.UnityEvent
		{
		}

		public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();
	}

	public class GraphicRaycaster : Behaviour
	{
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>Nothing in the game uses it; one script imports the namespace.</summary>
	public static class SceneManager
	{
	}
}
