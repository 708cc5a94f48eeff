using UnityEngine;

/// <summary>
/// MonoBehaviour singleton. Instance is the live object in the scene, so Inspector data set there is
/// kept; when there is none, a new GameObject named after T is created with it.
/// </summary>
public class UFSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T _instance;

	public static T Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<T>();
				if (_instance == null)
				{
					_instance = new GameObject(typeof(T).Name).AddComponent<T>();
				}
			}
			return _instance;
		}
	}
}

/// <summary>
/// The same singleton under its second name.
/// </summary>
public class Singleton<T> : UFSingleton<T> where T : MonoBehaviour
{
}
