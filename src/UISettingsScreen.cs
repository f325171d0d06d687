/*
 * Settings screen that toggles sound and opens the delete-data popup. Its label shows OFF or ON
 * from SoundManager.PausedSound; it is set in Awake and refreshed after each toggle, and each
 * enable logs an options event.
 */
using UnityEngine;
using UnityEngine.UI;
using wellevio.ui;

public class UISettingsScreen : UIBaseScreen
{
    [Header("TEXT")] [SerializeField] private Text _soundText;

    [Header("POPUP")] [SerializeField] private GameObject _deleteDataPopup;

    private void Awake()
    {
        //Set text
        SetText();

        //Add buttons actions
        AddButtonsActions();
    }

    #region UI_SCREEN

    private void OnEnable()
    {
        //Flurry - Event
        FlurryStatsManager.Instance.LogEvent("OPTIONS");
    }

    #endregion

    #region INIT

    private void SetText()
    {
        _soundText.text = (SingletonGameObject<SoundManager>.instance.PausedSound ? "OFF" : "ON");
    }

    #endregion

    #region ON_MOUSE_DOWN

    /// <summary>
    /// Flips the flag before refreshing the label and applying the pause, so the text shows the new
    /// state.
    /// </summary>
    public void PauseSound()
    {
        //Pause sound manager
        SingletonGameObject<SoundManager>.instance.PausedSound =
            !SingletonGameObject<SoundManager>.instance.PausedSound;

        //Change text
        SetText();

        SingletonGameObject<SoundManager>.instance.PauseSounds();
    }

    public void DeleteData()
    {
        _deleteDataPopup.SetActive(true);
    }

    #endregion
}
