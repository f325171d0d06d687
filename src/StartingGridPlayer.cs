/*
 * Player car that raises OnFinishGameStartingGrid once its fade finishes.
 */
using UnityEngine;

public class StartingGridPlayer : StartingGridCar {

	public override void FinishTime()
	{
		Messenger.Invoke("OnFinishGameStartingGrid");
	}

}
