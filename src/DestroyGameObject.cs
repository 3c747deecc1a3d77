using UnityEngine;

/// <summary>
/// Destroys its object delay seconds after it starts.
/// </summary>
public class DestroyGameObject : MonoBehaviour {

	public float delay;

	void Start()
	{
		Destroy(gameObject, delay);
	}
}
