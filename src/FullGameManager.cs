/*
 * Sets up the game once at launch and keeps its save data alive. Start caps the frame rate and
 * makes sure three entries exist in the save collection: a stats object, a device id and per-scene
 * played-games counts. It then starts the background music, initialises the stats and social
 * managers, and begins a coroutine that downloads a competition flag. When that flag comes back
 * absent or false, the popup is marked as already shown. Marked save collections are written on
 * quit and whenever the app is paused, and DeleteData wipes the store and writes the entries
 * again.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class FullGameManager : SingletonGameObject<FullGameManager>
{
	#region DATA

	#region consts
	/// <summary>
	/// Polled once by InitCompetition, which only searches the response text for "true".
	/// </summary>
	const string WEBSITE_COMPETITION = "http://competition.example/competition.json";

	/// <summary>
	/// NAME_SAVE_FILE selects the GameData collection, and the keys below name entries inside it
	/// that the Init methods and DeleteData read and write.
	/// </summary>
	[HideInInspector] public string NAME_SAVE_FILE = "GameData";
	[HideInInspector] public string NAME_SAVE_DATA = "TimesData";
	[HideInInspector] public string NAME_UNIQUE_ID = "UniqueID";
	[HideInInspector] public string NUM_PLAYED_GAMES = "NumPlayedGames";
	[HideInInspector] public string SHOWED_COMPETITION_POPUP = "ShowedCompetitionPopup";
	#endregion

	#region variables
	/// <summary>
	/// Reset to false in Start. InitCompetition sets it to true when no competition is found, so
	/// anything reading it then treats the popup as already shown.
	/// </summary>
	private bool _showedCompetitionPopup;
	/// <summary>
	/// Stays false until the download in InitCompetition finishes, so reads made before then see no
	/// competition.
	/// </summary>
	private bool _isCompetitionAvailable;
	#endregion

	#region accessors
	public bool ShowedCompetitionPopup
	{
		get { return _showedCompetitionPopup; }
		set { _showedCompetitionPopup = value; }
	}
	
	public bool IsCompetitionAvailable
	{
		get { return _isCompetitionAvailable;}
	}
	#endregion

	#endregion

	#region UNITY
	void Start()
	{
		Application.targetFrameRate = 60;

		// The three save entries are created before any other setup in Start, so later reads find
		// a stored value even on a first run.
		InitSaveDataFirstTime();
		InitSaveUniqueID();
		InitSavePlayedGames();
		InitSound();

		FlurryStatsManager.Instance.Init();
		SingletonGameObject<SocialManager>.instance.Init();

		// Set before the coroutine starts, because InitCompetition may change it to true when the
		// download ends.
		_showedCompetitionPopup = false;

		// InitCompetition yields on the download, so Start returns at once and both competition
		// flags settle in a later frame.
		StartCoroutine(InitCompetition());
	}
	#endregion

	private void InitSound()
	{
		SoundManager.instance.PlaySound(Sounds.Background);
		SoundManager.instance.SetParameter(Sounds.Background, ParametersEnum.Track, 1f);
		SoundManager.instance.SetParameter(Sounds.Background, ParametersEnum.Volume, 100f);
	}

	private void InitSaveDataFirstTime()
	{
		// A null result means nothing is stored under the key yet, as on a first run or after a
		// wipe, and only then is a fresh object stored.
		StatsSaveData timeData = (StatsSaveData)GameData.Instance.GetCollection(NAME_SAVE_FILE).GetObjectVariable(NAME_SAVE_DATA);
		if (timeData == null)
		{
			timeData = new StatsSaveData();
			GameData.Instance.GetCollection(NAME_SAVE_FILE).SetVariable(NAME_SAVE_DATA, timeData);
		}
	}

	private void InitSaveUniqueID()
	{
		string uniqueID = GameData.Instance.GetCollection(NAME_SAVE_FILE).GetStringVariable(NAME_UNIQUE_ID);
		// An empty string means no id is stored, so the device identifier is saved once and later
		// runs keep the saved value.
		if (uniqueID == string.Empty)
		{
			uniqueID = SystemInfo.deviceUniqueIdentifier;
			GameData.Instance.GetCollection(NAME_SAVE_FILE).SetVariable(NAME_UNIQUE_ID, uniqueID);
		}
	}
	
	private void InitSavePlayedGames()
	{
		// A missing dictionary is created with a zero count for each of the five listed scenes. An
		// existing dictionary is left untouched, so scenes missing from it gain no key here.
		Dictionary<GameScenes, int> data = (Dictionary<GameScenes, int>)GameData.Instance.GetCollection(SingletonGameObject<FullGameManager>.instance.NAME_SAVE_FILE).GetObjectVariable(NUM_PLAYED_GAMES);
		if (data == null)
		{
			data = new Dictionary<GameScenes, int>();
			data[GameScenes.StartingGrid_Game] = 0;
			data[GameScenes.GearChange_Game] = 0;
			data[GameScenes.BrakingChallenge_Game] = 0;
			data[GameScenes.TyresChange_Game] = 0;
			data[GameScenes.PhotoFinish_Game] = 0;
			GameData.Instance.GetCollection(NAME_SAVE_FILE).SetVariable(NUM_PLAYED_GAMES, data);
		}
	}

	public void DeleteData()
	{
		// After the wipe, stats, the id and the played-games counts are written again so later
		// reads find values. InitSaveUniqueID then sees a non-empty id and leaves it.
		GameData.Instance.DeleteAll();
		StatsSaveData timeData = new StatsSaveData();
		GameData.Instance.GetCollection(NAME_SAVE_FILE).SetVariable(NAME_SAVE_DATA, timeData);
		
		string uniqueID = SystemInfo.deviceUniqueIdentifier;
		GameData.Instance.GetCollection(NAME_SAVE_FILE).SetVariable(NAME_UNIQUE_ID, uniqueID);
		
		InitSaveUniqueID();
		InitSavePlayedGames();
	}

	void OnApplicationQuit()
	{
		FlurryStatsManager.Instance.Finish();
		GameData.Instance.SaveMarkedCollections();
	}
	
	void OnApplicationPause(bool state)
	{
		// true means the app is going into the background; resuming passes false and saves
		// nothing.
		if (state == true)
		{
			GameData.Instance.SaveMarkedCollections();
		}
	}

	public IEnumerator InitCompetition()
	{
		WWW www = new WWW(WEBSITE_COMPETITION);
		yield return www;

		// Empty text, from a failed request or an empty body, counts as no competition.
		if (!string.IsNullOrEmpty(www.text))
		{
			// This is a plain substring test, so any response containing "true" anywhere, such as
			// {"open":true}, makes the competition available.
			_isCompetitionAvailable = www.text.Contains("true");
		}
		else
		{
			_isCompetitionAvailable = false;
		}

		if (!_isCompetitionAvailable)
		{
			_showedCompetitionPopup = true;
		}

		yield return null;
	}
}
