using UnityEngine;

/// <summary>
/// A tutorial page's button: it centres its page through OnCentreTutorial.
/// </summary>
public class TutorialPageButton : MonoBehaviour
{
	[SerializeField][Header("PAGE")]
	private int _page;

	public void CentreTutorial()
	{
		Messenger<int>.Invoke("OnCentreTutorial", _page);
	}
}
