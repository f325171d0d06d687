using UnityEngine;
using UnityEngine.SceneManagement;

// Enum for animations in the starting grid
public enum StartingGridAnimations
{
    /// <summary>
    /// The restart steps come after the first-run steps, so the order of the values differs from
    /// playback order.
    /// </summary>
    init,
    restartGame,
    player,
    rival,
    cameraInit,
    cameraStartRace,
    playerRestart,
    rivalRestart
}

// Enum for games states handling
public enum StartingGridGameStates
{
    /// <summary>
    /// The phases are listed in the order a grid round moves through them.
    /// </summary>
    initAnimations,
    startGame,
    carStartRace,
    finishedGame
}
