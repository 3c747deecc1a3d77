using UnityEngine;

/// <summary>
/// Gives a component type one shared instance: the one in the scene, or, when there is none, one
/// made on its own GameObject and kept across scene loads. Instance is never null.
/// </summary>
public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T s_instance;

	public static T Instance
	{
		get
		{
			if (s_instance == null)
			{
				s_instance = FindObjectOfType<T>();
				if (s_instance == null)
				{
					GameObject obj = new GameObject(typeof(T).Name);
					DontDestroyOnLoad(obj);
					s_instance = obj.AddComponent<T>();
				}
			}
			return s_instance;
		}
	}
}
