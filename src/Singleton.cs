using UnityEngine;

/// <summary>
/// Instance is the scene's T, made on a new object when the scene has none.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour, new()
{
	private static T instance;
	public static T Instance
	{
		get
		{
			if (!instance)
				instance = FindObjectOfType<T>();
			if (!instance)
				instance = new GameObject(typeof(T).Name).AddComponent<T>();
			return instance;
		}
	}
}
