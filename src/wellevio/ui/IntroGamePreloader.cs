/*
 * Leaves the intro for a game scene: releases any held activation, switches the menu to practice,
 * stores the chosen level in Global and loads the configured scene.
 */
using UnityEngine;

namespace wellevio.ui
{
	public class IntroGamePreloader : GamePreloader
	{
		[SerializeField]
		private GameScenes _gameScene;

		public void GoToGame(int scene)
		{
			// Clearing the operation after release keeps a second call from touching it again.
			if (levelAsyncOperation != null)
			{
				levelAsyncOperation.allowSceneActivation = true;
				levelAsyncOperation = null;
			}
			UIScreenHandlerMainMenu.ChangeScreen(GameMainMenuState.practice);
			Global.NameNextLevelToLoad = Global.GetNameScene(scene);
			Global.NextLevelToLoad = (GameScenes) scene;
			Application.LoadLevel((int) _gameScene);
		}
	}
}
