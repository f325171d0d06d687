/*
 * Confirming marks the competition popup as shown, re-enables menu events and destroys the popup.
 */
using UnityEngine;

public class EnterCompetitionPopup : PopupsBase
{
	private UIScreenHandlerMainMenu _handlerMenu;

	public override void Enter ()
	{
		SingletonGameObject<FullGameManager>.instance.ShowedCompetitionPopup = true;
		// SetScreenHandler must be called before Enter, or _handlerMenu is null here.
		_handlerMenu.EnableEvents();
		Destroy(gameObject);
	}

	public void SetScreenHandler(UIScreenHandlerMainMenu handler)
	{
		_handlerMenu = handler;
	}
}
