using UnityEngine;

/// <summary>
/// The one instance of T: the scene's, or one created on a new object when there is none, and kept
/// across level loads.
/// </summary>
public class SingeltonBase<T> : MonoBehaviour where T : MonoBehaviour
{
	public static T Instance
	{
		get
		{
			T instance = SingletonForScripts<T>.Instance;
			if (instance == null)
			{
				instance = new GameObject(typeof(T).Name).AddComponent<T>();
			}
			DontDestroyOnLoad(instance.gameObject);
			return instance;
		}
	}
}
