using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class RaceDayPlayable : MonoBehaviour {
	[SerializeField]
	[Header("GAMEOBJECT TO RACE DAY")]
	protected GameObject _mainMenuGameObject;
	[SerializeField]
	[Header("POPUP RACE DAY")]
	protected GameObject _popup;


	/// <summary>
	/// The achievement is checked only on enable, so one earned while shown applies after the next
	/// enable. Needs a CanvasGroup and a Button on this object.
	/// </summary>
	void OnEnable()
	{
		GetComponent<Button>().onClick.RemoveAllListeners();
		// if has achievement
		if (SingletonGameObject<SocialManager>.instance.ContainAchievement(AchievementsNames.TestDriver))
		{
			// opacity button
			GetComponent<CanvasGroup>().alpha = 1;

			// event listener for open race day
			GetComponent<Button>().onClick.AddListener(() => {
				GoTORace();
			});
		}
		// if doesnt have achievement
		else
		{
			// opacity button
			GetComponent<CanvasGroup>().alpha = 0.5f;

			// event listener for open popup
			GetComponent<Button>().onClick.AddListener(() => {
				ShowPopup();
			});
		}
	}

	private void GoTORace()
	{
		_mainMenuGameObject.GetComponent<UILevelSelect>().GoToGame((int)GameScenes.RaceDay);
	}

	private void ShowPopup()
	{
		_popup.SetActive(true);
	}

	public void ClosePopup()
	{
		_popup.SetActive(false);
	}
}
