using UnityEngine;

namespace wellevio.ui
{
	/// <summary>
	/// Race day preloader: stops ambient sound and loads the stored next level, and on GoToGame
	/// releases any held scene, returns the menu to its main screen, exits race day and loads the
	/// configured scene.
	/// </summary>
	public class RaceDayPreloader : GamePreloader
	{
		[SerializeField]
		private GameScenes _gameScene;

		protected override void Start()
		{
			SingletonGameObject<SoundManager>.instance.StopSound(Sounds.Ambient);
			// Set before base.Start so the base load uses the stored level.
			loadLevel = Global.NextLevelToLoad;
			base.Start();
		}

		public virtual void GoToGame(int scene)
		{
			if (levelAsyncOperation != null)
			{
				levelAsyncOperation.allowSceneActivation = true;
				levelAsyncOperation = null;
			}
			UIScreenHandlerMainMenu.ChangeScreen(GameMainMenuState.mainMenu);
			IntroRaceDayGameManager.Instance.ExitRaceDay();
			Application.LoadLevel((int) _gameScene);
		}
	}
}
