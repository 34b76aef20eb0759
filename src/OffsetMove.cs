using UnityEngine;

public class OffsetMove : MonoBehaviour 
{
	public Vector2 direction;
	public float speed = 1f;

	void Update()
	{
		// The offset grows with time, scrolling the texture scaled by direction and speed.
		GetComponent<Renderer>().material.SetTextureOffset("_MainTex", direction * (Time.time * speed));
	}
}
