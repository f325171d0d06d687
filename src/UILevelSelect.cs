/*
 * Level-selection screen that loads a game scene once its exit transition finishes. GoToGame calls
 * ExitRaceDay when Global.RaceDay is true, stores the requested scene in Global, sets the load
 * flag and starts the exit coroutine.
 */
using UnityEngine;
using System.Collections;

/// <summary>   UI level select. </summary>
public class UILevelSelect : wellevio.ui.UIBaseScreen
{
    [SerializeField]
    private GameScenes _gameScene;

    private bool _goToGame;

    protected override IEnumerator ExitScreenCoroutine()
    {
        yield return StartCoroutine(base.ExitScreenCoroutine());
        if (_goToGame)
        {            
            // Loads _gameScene set in the inspector, not the scene index just stored in Global.
            Application.LoadLevel((int) _gameScene);
        }
    }

    /// <summary>   Goes to game. </summary>
    ///
    /// <param name="scene">    The scene. </param>
    public void GoToGame(int scene)
    {        
        if (Global.RaceDay)
        {
            IntroRaceDayGameManager.Instance.ExitRaceDay();
        }

        Global.NameNextLevelToLoad = Global.GetNameScene(scene);
        Global.NextLevelToLoad = (GameScenes)scene;        
        _goToGame = true;
        StartCoroutine(ExitScreenCoroutine());               
    }
}
