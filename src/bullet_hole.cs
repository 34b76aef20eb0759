/*
 * Detaches the object from its parent after about 26 physics steps and removes it within 5 units
 * of the camera's z.
 */
using UnityEngine;

public class bullet_hole : MonoBehaviour {
    private float timedest = 0;

	void FixedUpdate () {
	if(timedest>.5f)
            transform.parent = null;
	else
            timedest += .02f;

     if (transform.position.z < Camera.main.transform.position.z+5)
        {
            Destroy(gameObject);
        }
	}
}
