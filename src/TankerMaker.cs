using UnityEngine;

/// <summary>
/// Spawns a tanker every timeInstantiate seconds and destroys each one 5 seconds later, so at the
/// default 2 s interval at most three exist at once.
/// </summary>
public class TankerMaker : MonoBehaviour
{
    public GameObject TankPrefab;
    private float timer;
    public float timeInstantiate = 2f;  // the interval of creating objects.

    void Update()
    {

        timer += Time.deltaTime;
        if (timer > timeInstantiate)
        {
            GameObject tanker = Instantiate(TankPrefab, transform.position, Quaternion.Euler(Random.Range(0, 360), Random.Range(0, 360), Random.Range(0, 360)));
            //Register the force and torque that blast the tanker.
            tanker.GetComponent<Rigidbody>().AddForce(0, 100, 150);
            tanker.GetComponent<Rigidbody>().AddTorque(100, 100, 100);
            Destroy(tanker, 5f);
            timer = 0;
        }
    }
}
