using UnityEngine;
using System.Collections;

namespace wellevio.ui
{
	/// <summary>
	/// Loads a level in the background when it starts. The load waits at 90% with the activation
	/// held, and ActivateScene, run once then, decides when the level comes in.
	/// </summary>
	public class Preloader : MonoBehaviour
	{
		[Header("LEVEL TO LOAD")][SerializeField]
		protected GameScenes loadLevel;

		protected AsyncOperation levelAsyncOperation;

		private bool _activatingScene;

		protected virtual void Start()
		{
			StartCoroutine(LoadPro());
		}

		protected virtual void Update()
		{
			if (!_activatingScene && levelAsyncOperation != null && levelAsyncOperation.progress >= 0.9f)
			{
				_activatingScene = true;
				StartCoroutine(ActivateScene());
			}
		}

		protected virtual IEnumerator LoadPro()
		{
			yield break;
		}

		/// <summary>
		/// Lets the loaded level in and waits until it is there.
		/// </summary>
		protected virtual IEnumerator ActivateScene()
		{
			levelAsyncOperation.allowSceneActivation = true;
			yield return levelAsyncOperation;
		}
	}
}
