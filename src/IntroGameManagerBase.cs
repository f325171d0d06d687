/*
 * Runs the intro and preloader phase of a mini-game. When the "OnActivateGame" message arrives, it
 * destroys the intro object, drops the preloader reference and unloads unused assets. StartGame
 * forwards to the preloader and plays a start sound, and FinishGame shows the results screen.
 */
using UnityEngine;

public class IntroGameManagerBase : MonoBehaviour
{
	#region DATA
	[Header("INIT GAMEOBJECTS")][SerializeField]
	protected wellevio.ui.GamePreloader _preloaderGame;
	[SerializeField]
	protected GameObject _introGameObject;
	[Header("SCREEN HANDLER INIT GAMES")][SerializeField]
	protected UIScreenHandlerInitGames _screenHandler;
	[Header("RESULTS")][SerializeField]
	protected ResultsControllerBase _resultsController;
	[SerializeField]
	protected float _maxTimeInResults;
	
	protected Times _times;
	#endregion
	
	#region PUBLIC_METHODS
	public virtual void Awake()
	{
		Messenger.AddListener("OnActivateGame", OnActivateGame);
	}
	
	public virtual void OnActivateGame()
	{
		Destroy(_introGameObject);
		_introGameObject = null;
		if (_preloaderGame)
		{
			// The listener is removed only while a preloader is assigned, and the reference is
			// cleared straight after.
			Messenger.RemoveListener("OnActivateGame", OnActivateGame);
		}
		_preloaderGame = null;
		// Both references are cleared first so the intro and preloader assets are no longer held
		// by this component when unused assets are unloaded.
		Resources.UnloadUnusedAssets();
	}

	public virtual void StartGame()
	{
		// Has to run before OnActivateGame, which sets _preloaderGame to null.
		_preloaderGame.StartGame();
		if (SoundManager.instance)
		{
			SoundManager.instance.PlaySound(Sounds.UI_tutorialGameStart);
		}
	}
	
	public virtual void Start()
	{
	}
	
	public virtual void Update()
	{
	}
	
	public virtual void FinishGame()
	{
		_screenHandler.ShowResults();
	}
	#endregion
}
