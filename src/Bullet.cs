/*
 * Moves a projectile forward along its local z each frame, optionally spinning it about x. It is
 * removed after one second, on hitting an object tagged hitTag, or once it is more than 70 units
 * past the main camera's z; the last two cases also spawn hitPrefab, which lasts half a second.
 */
using UnityEngine;

public class Bullet : MonoBehaviour
{
    public bool rotating;
    public GameObject hitPrefab;

    public float speed = 2f;

    public string hitTag = "EnemyCar";

    void Awake()
    {
        Destroy(gameObject, 1);
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag(hitTag))
        {
            GameObject hit = Instantiate(hitPrefab, transform.position, Quaternion.identity);
            Destroy(hit, 0.5f);
            Destroy(gameObject);
        }
    }

    void Update()
    {
        // With the default speed of 2 this is 20 units per second.
        transform.Translate(0, 0, speed * 10 * Time.deltaTime);

        if (rotating)
            transform.Rotate(speed * 15 * Time.deltaTime, 0, 0);

        if (transform.position.z > Camera.main.transform.position.z+70)
        {
            GameObject particle = Instantiate(hitPrefab, transform.position, Quaternion.identity);
            Destroy(particle, 0.5f);
            Destroy(gameObject);
        }
     }
}
