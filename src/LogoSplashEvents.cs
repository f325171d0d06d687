/*
 * Exposes a public method that raises the inherited new-scene event.
 */
using UnityEngine;

public class LogoSplashEvents : EventPreloader {

	public void LoadLevelEvent()
	{
		RaiseLoadNewSceneEvent();
	}
}
