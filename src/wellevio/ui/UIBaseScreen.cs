using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace wellevio.ui
{
	/// <summary>
	/// A screen of the UI. Its buttons click with the UI sound, and leaving it fades it out.
	/// </summary>
	public class UIBaseScreen : MonoBehaviour
	{
		public virtual void Start()
		{
		}

		/// <summary>
		/// Taps are blocked at once, then the screen fades out over a second.
		/// </summary>
		protected virtual IEnumerator ExitScreenCoroutine()
		{
			CanvasGroup group = GetComponent<CanvasGroup>();
			group.blocksRaycasts = false;
			yield return StartCoroutine(FadeInOut.FadeOut(group));
		}

		protected void AddButtonsActions()
		{
			SingletonGameObject<SoundManager>.instance.AddButtonsSound(GetComponentsInChildren<Button>(), Sounds.UI_Ok);
		}
	}
}
