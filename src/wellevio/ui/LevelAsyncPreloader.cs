using UnityEngine;
using System.Collections;

namespace wellevio.ui
{
	/// <summary>
	/// Loads the scene named by loadLevel asynchronously in place of the current one, after
	/// converting assets to the current resolution.
	/// </summary>
	public class LevelAsyncPreloader : Preloader
	{
		protected override void Start()
		{
			Debug.LogWarning("Start LogosSplashPreloader");
			base.Start();
			ChangeAssetResolution.ConvertAssets();
		}

		protected override IEnumerator LoadPro()
		{
			Debug.LogWarning("ASYNC LOAD STARTED");
			levelAsyncOperation = Application.LoadLevelAsync(Global.GetNameScene(loadLevel));
			// Keeps the finished load inactive until something sets allowSceneActivation to true.
			levelAsyncOperation.allowSceneActivation = false;
			yield return levelAsyncOperation;
			Debug.LogWarning("FINISH ASYNC LOAD STARTED");
		}
	}
}
