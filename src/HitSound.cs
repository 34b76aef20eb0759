using UnityEngine;

public class HitSound : MonoBehaviour 
{
	public AudioClip[] hit_clip;

	void Awake()
	{
		// Plays one random clip and removes itself after half a second. hit_clip must not be
		// empty.
		Destroy(gameObject, 0.5f);
		transform.GetComponent<AudioSource>().clip = hit_clip[Random.Range(0, hit_clip.Length)];
		transform.GetComponent<AudioSource>().Play();
	}
}
