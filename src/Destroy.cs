/*
 * Removes its own game object DestroyTime seconds after it wakes.
 */
using UnityEngine;

public class Destroy : MonoBehaviour 
{
	public float DestroyTime = 1f;

	void Awake()
	{
		Destroy(gameObject, DestroyTime);
	}
}
