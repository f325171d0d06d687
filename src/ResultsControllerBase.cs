/*
 * Shared flow for the results screens. InitTimes runs InitSpecialCase, passes each time to
 * InitGameOjects, sums the times' sizes and hands the total to InitFinalTime. Subclasses override
 * these hooks. Their InitFinalTime overrides load and increment _playedGames before calling this
 * one, which then loads _saveData for them to update and checks the play-count achievements.
 * SaveTimes writes the marked collections to storage, and OnEnable adjusts the layout on iPad.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ResultsControllerBase : MonoBehaviour
{
    [SerializeField]
    [Header("FINAL TIME RESULT")]
	protected Text _finaltext;

    [SerializeField]
    [Header("IPAD SPECIFIC CHANGES")]
    private RectTransform _grayBackground;
    [SerializeField]
    private GameObject _title;
    [SerializeField]
    private GameObject _imageBackground;

	[Header("ACHIEVEMENT")]
	[SerializeField]
	protected float _minTimeAchievement;
		
	/// <summary>
	/// The limit that bars use to scale their fills; set by Init.
	/// </summary>
	protected float _numMaxSeconds;
	protected Times _times;
    
	protected float _finalTime;
	/// <summary>
	/// If every game's play count is from _minTimesPlayed up to below _maxTimesPlayed, one
	/// achievement is earned. If every count is at or above the maximum, the other one is earned.
	/// </summary>
	protected int _minTimesPlayed = 1;
	protected int _maxTimesPlayed = 30;
	protected StatsSaveData _saveData;
    protected Dictionary<GameScenes, int> _playedGames;

    public float FinalTime
    {
        get{return _finalTime;}
    }

    private void OnEnable()
    {
        if (Global.GetDevice() == Devices.ipad)
        {
            _title.SetActive(false);
            _imageBackground.SetActive(false);
            _grayBackground.anchoredPosition = new Vector2(0, 400);
            _grayBackground.sizeDelta = new Vector2(_grayBackground.sizeDelta.x, 800);
        }
    }

    public virtual void Init(float numSeconds)
	{
		_numMaxSeconds = numSeconds;
	}

    public virtual float InitTimes(Times times)
	{
		_times = times;
		
		InitSpecialCase();
		
		for(int i = 0; i < _times.Length; i++)
		{
			float time = _times.GetTime(i);
			InitGameOjects(i, time);
			// Sizes are summed, so negative and positive times both add: -0.1 and 0.2 give 0.3.
			_finalTime += Mathf.Abs(time);
		}
		
		InitFinalTime(_finalTime);
        return _finalTime;
	}
	
	public virtual void InitTimes(Times[] times)
	{
		
	}

	public virtual void InitGameOjects(int pos, float time)
	{
		
	}
	
	public virtual void InitSpecialCase()
	{
		
	}
	
    public virtual void InitFinalTime(float time)
	{
		_finaltext.text = Global.GetPrintedTime(time);
		
		// Loaded here so that overrides can update it after calling this method.
		_saveData = (StatsSaveData) GameData.Instance.GetCollection(SingletonGameObject<FullGameManager>.instance.NAME_SAVE_FILE).GetObjectVariable(SingletonGameObject<FullGameManager>.instance.NAME_SAVE_DATA);
		
		// Needs _playedGames to be filled by the caller. Counts of 1, 4, 2, 29 and 3 earn the
		// first achievement; a count of 0 for any game earns neither.
		if((_playedGames[GameScenes.StartingGrid_Game] >= _minTimesPlayed) && (_playedGames[GameScenes.GearChange_Game] >= _minTimesPlayed) && (_playedGames[GameScenes.BrakingChallenge_Game] >= _minTimesPlayed) 
			 && (_playedGames[GameScenes.TyresChange_Game] >= _minTimesPlayed) && (_playedGames[GameScenes.PhotoFinish_Game] >= _minTimesPlayed)
			 && (_playedGames[GameScenes.StartingGrid_Game] < _maxTimesPlayed) && (_playedGames[GameScenes.GearChange_Game] < _maxTimesPlayed) && (_playedGames[GameScenes.BrakingChallenge_Game] < _maxTimesPlayed) 
			 && (_playedGames[GameScenes.TyresChange_Game] < _maxTimesPlayed) && (_playedGames[GameScenes.PhotoFinish_Game] < _maxTimesPlayed))
		{
			SocialManager.instance.LogEvent(AchievementsNames.TestDriver);
		}else if((_playedGames[GameScenes.StartingGrid_Game] >= _maxTimesPlayed) && (_playedGames[GameScenes.GearChange_Game] >= _maxTimesPlayed) && (_playedGames[GameScenes.BrakingChallenge_Game] >= _maxTimesPlayed) 
			 && (_playedGames[GameScenes.TyresChange_Game] >= _maxTimesPlayed) && (_playedGames[GameScenes.PhotoFinish_Game] >= _maxTimesPlayed))
		{
			SocialManager.instance.LogEvent(AchievementsNames.Perfectionist);
		}
	}

    internal void SaveTimes()
    {
        GameData.Instance.SaveMarkedCollections();
    }
}
