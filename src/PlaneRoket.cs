using UnityEngine;

public class PlaneRoket : MonoBehaviour {
	public GameObject Detonator; 

    void OnCollisionEnter(Collision collision)
    {
        // Explodes on any collision, whatever it hits.
        Instantiate(Detonator, transform.position, Quaternion.identity);
        Destroy(gameObject);
    }
}
