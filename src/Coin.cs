/*
 * Eases each frame toward a fixed point at height 0.5, ZVector along z from its start, and removes
 * itself once Hit is set or it comes within one unit past the main camera's z.
 */
using UnityEngine;

public class Coin : MonoBehaviour {
	public float speed = 1f;
	public float ZVector = 10f;
	public bool Hit = false;
	float CurrentZVector;

	void Start()
	{
		CurrentZVector = transform.position.z;
	}

	void Update()
	{
		if(!Hit)
		{
			transform.position = Vector3.Lerp(transform.position, new Vector3(transform.position.x, 0.5f, CurrentZVector + ZVector), speed * 10f * Time.deltaTime);
			if(transform.position.z < Camera.main.transform.position.z + 1.0f)
			{
				Destroy(gameObject);
			}
		}else
		{
			Destroy(gameObject);
		}
	}
}
