/*
 * Stats screen that cycles through six game modes and shows, for the selected mode, its title,
 * personal best, personal average and last five times from saved data. LoadStats refetches the
 * save object on every call and indexes the title array with the Stats value. It then refreshes
 * the three sections. It runs on enable, in Start and after every mode change, and NextState and
 * LastState step the Stats value with wrap-around at both ends.
 */
using UnityEngine;
using UnityEngine.UI;
using wellevio.ui;

public class UIStatsScreen : UIBaseScreen
{
    [Header("TITLE")] [SerializeField] private Text _titleText;

    /// <summary>
    /// The title lookup requires the Stats values of the six modes to match these entries' indices
    /// in order.
    /// </summary>
    private string[] _titleTexts = new[]
        {"STARTING GRID", "GEAR CHANGE", "BRAKING CHALLENGE", "PITSTOP", "PHOTO FINISH", "RACE DAY"};

    [Header("PERSONAL TIMES")] [SerializeField] private Text _personalBestText;
    [SerializeField] private Text _personalAverageText;

    [Header("LAST FIVE TIMES CONTROLLER")] [SerializeField]
    private LastFiveTimesController _lastFiveTimesController;

    protected StatsSaveData _saveData;
    /// <summary>
    /// Starts at StartingGrid whenever the component is created; it is not serialized.
    /// </summary>
    private Stats _actualState = Stats.StartingGrid;

    #region UI_BASE_SCREEN

    private void OnEnable()
    {
        //Flurry - Event
        FlurryStatsManager.Instance.LogEvent("STATS");

        LoadStats();
    }

    /// <summary>
    /// On first activation LoadStats runs twice, since OnEnable precedes Start.
    /// </summary>
    public override void Start()
    {
        base.Start();

        LoadStats();
    }

    #endregion

    private void LoadStats()
    {
        // The explicit cast throws for a stored object of another type; a null result leaves
        // _saveData null, and the best and average updates then leave their text unchanged.
        _saveData =
            (StatsSaveData)
                GameData.Instance.GetCollection(SingletonGameObject<FullGameManager>.instance.NAME_SAVE_FILE)
                    .GetObjectVariable(SingletonGameObject<FullGameManager>.instance.NAME_SAVE_DATA);

        _titleText.text = _titleTexts[(int) _actualState];

        UpdatePersonalBest();
        UpdatePersonalAverage();
        UpdateLastFiveTimes();
    }

    private void UpdatePersonalBest()
    {
        if (_saveData != null)
        {
            // With no plays, the placeholder is shown instead of a formatted stored value.
            if (GetNumTimesPlayed() == 0)
            {
                _personalBestText.text = "-.---";
            }
            else
            {
                float time = GetPersonalBest();
                _personalBestText.text = Global.GetPrintedTime(time);
            }
        }
    }

    private void UpdatePersonalAverage()
    {
        if (_saveData != null)
        {
            if (GetNumTimesPlayed() == 0)
            {
                _personalAverageText.text = "-.---";
            }
            else
            {
                double time = GetPersonalAverage();
                _personalAverageText.text = Global.GetPrintedTime(time);
            }
        }
    }

    public void NextState()
    {
        // Reaching the sentinel Stats.Total wraps back to StartingGrid.
        _actualState = _actualState + 1;
        if (_actualState == Stats.Total)
        {
            _actualState = Stats.StartingGrid;
        }

        LoadStats();
    }

    public void LastState()
    {
        // Stepping back from StartingGrid yields the value below it, which wraps to RaceDay.
        _actualState = _actualState - 1;
        if (_actualState == (Stats.StartingGrid - 1))
        {
            _actualState = Stats.RaceDay;
        }

        LoadStats();
    }

    #region GET_STATS

    /// <summary>
    /// Each lookup switches on the same six modes; any other value, such as Total, falls through to
    /// 0.
    /// </summary>
    private float GetPersonalBest()
    {
        switch (_actualState)
        {
            case Stats.StartingGrid:
                return _saveData.BestTimeStartingGrid;
            case Stats.GearChange:
                return _saveData.BestTimeGearChange;
            case Stats.BrakingChallenge:
                return _saveData.BestTimeBrakingChallenge;
            case Stats.Pitstop:
                return _saveData.BestTimePitstop;
            case Stats.PhotoFinish:
                return _saveData.BestTimePhotoFinish;
            case Stats.RaceDay:
                return _saveData.BestTimeRaceDay;
        }
        return 0;
    }

    private double GetPersonalAverage()
    {
        switch (_actualState)
        {
            case Stats.StartingGrid:
                return _saveData.AverageTimeStartingGrid;
            case Stats.GearChange:
                return _saveData.AverageTimeGearChange;
            case Stats.BrakingChallenge:
                return _saveData.AverageTimeBrakingChallenge;
            case Stats.Pitstop:
                return _saveData.AverageTimePitstop;
            case Stats.PhotoFinish:
                return _saveData.AverageTimePhotoFinish;
            case Stats.RaceDay:
                return _saveData.AverageTimeRaceDay;
        }
        return 0;
    }

    private int GetNumTimesPlayed()
    {
        switch (_actualState)
        {
            case Stats.StartingGrid:
                return _saveData.NumTimesPlayedStartingGrid;
            case Stats.GearChange:
                return _saveData.NumTimesPlayedGearChange;
            case Stats.BrakingChallenge:
                return _saveData.NumTimesPlayedBrakingChallenge;
            case Stats.Pitstop:
                return _saveData.NumTimesPlayedPitstop;
            case Stats.PhotoFinish:
                return _saveData.NumTimesPlayedPhotoFinish;
            case Stats.RaceDay:
                return _saveData.NumTimesPlayedRaceDay;
        }
        return 0;
    }

    #endregion
    
    /// <summary>
    /// Passes the selected mode's last five times along with its best and average; a value outside
    /// the six modes shows nothing.
    /// </summary>
    private void UpdateLastFiveTimes()
    {
        switch (_actualState)
        {
            case Stats.StartingGrid:
                _lastFiveTimesController.ShowTimes(_saveData.Last5TimeStartingGrid, _saveData.BestTimeStartingGrid,
                    _saveData.AverageTimeStartingGrid);
                break;
            case Stats.GearChange:
                _lastFiveTimesController.ShowTimes(_saveData.Last5TimeGearChange, _saveData.BestTimeGearChange,
                    _saveData.AverageTimeGearChange);
                break;
            case Stats.BrakingChallenge:
                _lastFiveTimesController.ShowTimes(_saveData.Last5TimeBrakingChallenge,
                    _saveData.BestTimeBrakingChallenge,
                    _saveData.AverageTimeBrakingChallenge);
                break;
            case Stats.Pitstop:
                _lastFiveTimesController.ShowTimes(_saveData.Last5TimePitstop, _saveData.BestTimePitstop,
                    _saveData.AverageTimePitstop);
                break;
            case Stats.PhotoFinish:
                _lastFiveTimesController.ShowTimes(_saveData.Last5TimePhotoFinish, _saveData.BestTimePhotoFinish,
                    _saveData.AverageTimePhotoFinish);
                break;
            case Stats.RaceDay:
                _lastFiveTimesController.ShowTimes(_saveData.Last5TimeRaceDay, _saveData.BestTimeRaceDay,
                    _saveData.AverageTimeRaceDay);
                break;
        }
    }
}
