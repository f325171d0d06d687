/*
 * High-scores screen adding nothing to its base; OnEnable is empty.
 */
using UnityEngine;

public class UIHighScoresScreen : wellevio.ui.UIBaseScreen
{
    void OnEnable()
    {
    }
}
