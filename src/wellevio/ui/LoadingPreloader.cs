/*
 * Loads the level stored in Global.NextLevelToLoad, then sets the background track parameter and
 * stops ambient sound.
 */
using UnityEngine;

namespace wellevio.ui
{
	public class LoadingPreloader : LevelAsyncPreloader
	{
		protected override void Start()
		{
			loadLevel = Global.NextLevelToLoad;
			base.Start();

			SingletonGameObject<SoundManager>.instance.SetParameter(Sounds.Background, ParametersEnum.Track, 1);
			SingletonGameObject<SoundManager>.instance.StopSound(Sounds.Ambient);
		}


	}
}
