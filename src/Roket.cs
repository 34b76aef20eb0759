/*
 * Moves a rocket forward at speed*10 units per second and removes it once it is 70 units past the
 * camera. On hitting a hitTag object it spawns hitPrefab for 1 s and shakes the camera. With
 * fellowing set, it searches each frame until it locks onto a target, then turns toward it on the
 * horizontal plane. Once within 3 units it drops the target and flies straight without searching
 * again.
 */
using UnityEngine;
using Thinksquirrel.CShake;
public class Roket : MonoBehaviour {

	public bool fellowing;
    public GameObject hitPrefab;

    private bool StartFallowing;
	private GameObject fallowEnemy;

    public float speed=2, rotateSpeed=2;

    public string hitTag = "EnemyCar";

    void OnCollisionEnter(Collision collision)
    {
		if (collision.gameObject.CompareTag(hitTag))
        {
            GameObject hit = Instantiate(hitPrefab, transform.position, Quaternion.identity);
            Camera.main.GetComponent<CameraShake>().Shake();
            Destroy(hit,1);
            Destroy(gameObject);
        }
    }

	void Update()
	{

     	if (transform.position.z > Camera.main.transform.position.z+70)
        {
            Destroy(gameObject);
        }

		if(fellowing)
		{
		    
        	GameObject[] enemys = GameObject.FindGameObjectsWithTag(hitTag);
        	if(!StartFallowing)
        	{
		foreach(GameObject go in enemys)
		{
		    Vector3 fwd = transform.TransformDirection(Vector3.forward);
		    Vector3 toOther = go.transform.position - transform.position;
		
		    // The dot product with the forward unit vector gives the distance ahead along the
		    // heading, so only targets 15 to 20 units ahead qualify. The last match in the list
		    // wins.
		    if( Vector3.Dot(fwd, toOther) >15 &&  Vector3.Dot(fwd, toOther) <20)
		    {
			fallowEnemy =go;
			StartFallowing = true;
		    }
		}
 	     }

		if(fallowEnemy!=null)
		{
		    	Vector3 direction = fallowEnemy.transform.position- transform.position;
		    	direction.y = 0;

		    	Quaternion rotation = Quaternion.LookRotation(direction);
		    	if(Vector3.Distance(transform.position,fallowEnemy.transform.position)<3)
		    	{
              		fallowEnemy=null;
		    	}
	        	transform.rotation = Quaternion.RotateTowards(transform.rotation, rotation, rotateSpeed*Time.deltaTime);
		}

		
		}
        transform.Translate(0, 0, speed * 10 * Time.deltaTime);


    }
}
