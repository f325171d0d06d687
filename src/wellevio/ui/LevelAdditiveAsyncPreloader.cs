/*
 * Loads the scene named by loadLevel additively and asynchronously, after converting assets to the
 * current resolution in Start.
 */
using UnityEngine;
using System.Collections;

namespace wellevio.ui
{
	public class LevelAdditiveAsyncPreloader : Preloader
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
			levelAsyncOperation = Application.LoadLevelAdditiveAsync(Global.GetNameScene(loadLevel));
			// Activation is held back so the loaded scene stays inactive until a subclass or the
			// base preloader allows it.
			levelAsyncOperation.allowSceneActivation = false;
			yield return levelAsyncOperation;
			Debug.LogWarning("FINISH ASYNC LOAD STARTED");
		}
	}
}
