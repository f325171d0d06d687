using UnityEngine;

/// <summary>
/// A manager that lives once for the whole game. instance finds it among the scenes' objects, and
/// that first lookup keeps it alive across scene loads.
/// </summary>
public class SingletonGameObject<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T _instance;

	public static T instance
	{
		get
		{
			if (!_instance)
			{
				_instance = (T)FindObjectOfType(typeof(T));
				if (_instance)
				{
					DontDestroyOnLoad(_instance.gameObject);
				}
			}
			return _instance;
		}
	}
}
