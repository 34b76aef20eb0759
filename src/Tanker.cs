/*
 * When the Player-tagged object hits it, spawns an explosion, shakes the main camera and removes
 * itself. Other collisions are ignored.
 */
using UnityEngine;
using Thinksquirrel.CShake;

public class Tanker : MonoBehaviour 
{
	public GameObject DetonatorPrefab;

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            Instantiate(DetonatorPrefab, transform.position, Quaternion.identity);
            Camera.main.GetComponent<CameraShake>().Shake();
            Destroy(gameObject);
        }
    }
}
