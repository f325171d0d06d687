/*
 * Counts practice attempts. Each "OnFinishGameOneTime" message raises _numTries, calls the
 * FinishRace hook while the count is within _maxNumberOfRaces, and otherwise calls FinishGame to
 * show results.
 */
using UnityEngine;

public class IntroPracticeGameManager : IntroGameManagerBase
{
	#region DATA
	[SerializeField][Header("TIMES GAME")]
	private int _maxNumberOfRaces;
	
	protected int _numTries = 1;
	#endregion
	
	#region PUBLIC_METHODS
	public override void Awake ()
	{
		base.Awake ();
		// This private SubscriveEvents is separate from the base Awake, which registers
		// OnActivateGame.
		SubscriveEvents ();
	}
	
	private void SubscriveEvents()
	{
		Messenger<Times>.AddListener("OnFinishGameOneTime", RestartGame);
	}
	
	private void OnDestroy()
	{
		Messenger<Times>.RemoveListener("OnFinishGameOneTime", RestartGame);
	}
	
	private void RestartGame(Times times)
	{
		_numTries++;
		// With a maximum of 3, the first two messages raise the count to 2 and 3 and call
		// FinishRace. The third raises it to 4 and ends the game.
		if (_numTries <= _maxNumberOfRaces)
		{
			FinishRace();
		}
		else
		{
			FinishGame();
		}
	}
	
	public virtual void FinishRace()
	{}
	
	public int GetNumTries()
	{
		return _numTries;
	}
	#endregion
}
