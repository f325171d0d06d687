using UnityEngine;

/// <summary>
/// A popup over the screens; its Enter button closes it.
/// </summary>
public class PopupsBase : MonoBehaviour
{
	public virtual void Enter()
	{
		gameObject.SetActive(false);
	}
}
