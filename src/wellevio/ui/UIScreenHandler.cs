using UnityEngine;

namespace wellevio.ui
{
	/// <summary>
	/// Shows one screen at a time, the first of its screens when it starts.
	/// </summary>
	public class UIScreenHandler : MonoBehaviour
	{
		[Header("SCREENS")][SerializeField]
		protected UIBaseScreen[] _screens;

		private UIBaseScreen _actualScreen;

		public void Start()
		{
			SwitchToScreen(_screens[0]);
		}

		/// <summary>
		/// The screen whose object has this name.
		/// </summary>
		public void SwitchToScreen(string screenName)
		{
			SwitchToScreen(System.Array.Find(_screens, screen => screen.name == screenName));
		}

		public void SwitchToScreen(UIBaseScreen screen)
		{
			if (_actualScreen)
			{
				_actualScreen.gameObject.SetActive(false);
			}
			_actualScreen = screen;
			screen.gameObject.SetActive(true);
		}
	}
}
