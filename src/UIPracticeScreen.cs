using UnityEngine;

/// <summary>   UI practice screen. </summary>
public class UIPracticeScreen : UILevelSelect {

    /// <summary>
    /// Logs the event each time the screen is enabled, not only on first show.
    /// </summary>
    private void OnEnable()
    {
        FlurryStatsManager.Instance.LogEvent("ENTER_PRACTICE", null, null);
    }
}
