/*
 * Additive preloader that holds the loaded scene back until StartGame is called, then runs the
 * base activation and broadcasts OnActivateGame.
 */
using UnityEngine;
using System.Collections;
namespace wellevio.ui
{
	public class GamePreloader : LevelAdditiveAsyncPreloader
	{
		private bool _loadedGame;

		void Awake()
		{
		}

		protected override void Update()
		{
			base.Update();
		}

		/// <summary>
		/// Finishing the load only records readiness here, instead of activating.
		/// </summary>
		protected override IEnumerator ActivateScene()
		{
			_loadedGame = true;
			yield return null;
		}

		public void StartGame()
		{
			// Calls made before loading finishes are ignored.
			if (_loadedGame)
			{
				StartCoroutine(StartLoadingAndACtivatingScreen());
			}
		}

		private IEnumerator StartLoadingAndACtivatingScreen()
		{
			yield return StartCoroutine(base.ActivateScene());
			Messenger.Invoke("OnActivateGame");
		}
	}
}
