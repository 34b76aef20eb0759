/*
 * Drives one enemy vehicle down the road, draws its health bar and name over it, and removes it
 * when it dies or leaves the camera's range. Awake picks a random colour and speed and finds the
 * Player-tagged car, and collisions lower health. Update then moves, aims and fires the optional
 * launcher, steers around other cars or, for police, toward the player, and handles death. When it
 * dies it drops pickups, spawns an explosion, counts the kill in GameMenu and shakes the camera.
 */
using UnityEngine;

public class EnemyCar : MonoBehaviour {

	public bool healthBar = true;
	public EnemyMode enemyMode;
	[System.Serializable]
	public class ShooterClass
	{
		public bool shooting;
		public GameObject roketPrefab;
		public Transform Point;
		public Transform Roll;
		public float startDistance = 40f;
		public float rollSpeed = 2f;
		public float shotTime = 1f;
	}
	/// <summary>
	/// Launcher settings: Roll turns toward the player, and rockets spawn at Point's position and
	/// rotation.
	/// </summary>
	public ShooterClass shooter;
    public GameObject[] Coins;

	public GameObject DetonatorPrefab;
	public string playerName;
	public float speed = 2f;
	public float health = 100f;
	public float maxHealth = 100f;
	public Texture2D GUIBar;
	/// <summary>
	/// Height above the car's pivot where the health bar and name are anchored.
	/// </summary>
	public float adjustment = 2.3f;
	public bool policeLighter;
	public Light policeLight;
	public Transform hiter;
    public GameObject horn;
	public bool rotateDisable;
	public MeshRenderer bodyMaterial;
	Transform myTransform;
	Camera myCamera;
	float currentSpeed;
	GameObject player;
	CarControl PlayerCarScript;

	private Vector3 worldPosition = new Vector3();
	private Vector3 screenPosition = new Vector3();
	private int healthBarHeight = 5;
	private int healthBarLeft = 50;
	private int barTop = 1;
	private float healthBarLength = 50f;
	private int labelTop = 18;
	private int labelWidth = 50;
	private int labelHeight = 15;
	private GUIStyle myStyle = new GUIStyle();
	public float sizeBar = 2f;

    public float distance = 2f;
    public float hitDistance = 6f;
    /// <summary>
    /// Side of an avoided car ahead: 0 for none yet, 1 for a car on the left, 2 for one on the
    /// right.
    /// </summary>
    private int Way = 0;

	public float speedRotate = 5f;

	/// <summary>
	/// Never cleared, so each car plays its horn at most once.
	/// </summary>
	bool HornActive = false;
	/// <summary>
	/// Seconds gathered toward the next rocket; it only grows while the player is within
	/// startDistance.
	/// </summary>
	float ShooterTimer = 0f;

	void Awake() 
	{
		if (bodyMaterial) 
		{
			bodyMaterial.material.color = new Color(Random.Range (0.0f, 1.0f), Random.Range (0.0f, 1.0f), Random.Range (0.0f, 1.0f), 1.0f);
		}
		// With speed 2 the car gets a speed between 0.5 and 3.5; with speed 0 currentSpeed stays 0
		// and the car does not move forward.
		if(speed != 0) 
		{
			currentSpeed = Random.Range (speed-1.5f, speed+1.5f);
		}
		player = GameObject.FindGameObjectWithTag("Player");
		if(player)
		{
			PlayerCarScript = player.GetComponent<CarControl>();
		}
		
		// Whatever health was set to becomes the full bar, so the bar always starts full.
		maxHealth = health;
		myTransform = transform;
		myCamera = Camera.main;
		myStyle.normal.textColor = Color.green;
		myStyle.fontSize = 12;
		myStyle.fontStyle = FontStyle.Bold;
		myStyle.clipping = TextClipping.Overflow;
		// Points the launcher at the player at once, turning it about the vertical axis only
		// because y is zeroed. This needs the player found above.
		if (shooter.shooting) 
		{
			Vector3 dir = player.transform.position - shooter.Roll.position;
			dir.y = 0;
			Quaternion rot = Quaternion.LookRotation(dir);
			shooter.Roll.rotation = rot;
		}
	}
	
	void  OnCollisionEnter(Collision collision)
	{
		if(collision.collider.CompareTag("Bullet1")) 
		{
			Destroy(collision.gameObject);
			// Float Random.Range includes both ends. A 100-health car loses 41 to 45 per Bullet1
			// hit, so it dies on the third hit.
			health-=Random.Range (41f, 45f);
		}
		if(collision.collider.CompareTag("Bullet2")) 
		{
			Destroy(collision.gameObject);
			health-=Random.Range (51f, 55f);
		}
		if(collision.collider.CompareTag("Bullet3")) 
		{
			Destroy(collision.gameObject);
			health-=Random.Range (61f, 65f);
		}
		if(collision.collider.CompareTag("Roket1")) 
		{
			Destroy(collision.gameObject);
			health-=Random.Range (81f, 90f);
		}
		if(collision.collider.CompareTag("Roket2")) 
		{
			Destroy(collision.gameObject);
			health-=Random.Range (101f, 110f);
		}
		
		// Any hit from the player drops health below zero, so the car dies on the next Update.
		if(collision.gameObject.CompareTag("Player")) 
		{
			health-=1000;
		}
	}

	void OnGUI() 
	{
		// Draws nothing before the game starts or while it is paused.
		if (!Camera.main.GetComponent<GameMenu>().GameStart 
		    || Camera.main.GetComponent<GameMenu>().GamePuased) return;
		
		if(health > 0f && healthBar)
		{
			worldPosition = new Vector3(myTransform.position.x, myTransform.position.y + adjustment, myTransform.position.z);
			// WorldToScreenPoint measures y from the bottom but GUI measures it from the top, so
			// the rects below use Screen.height minus y.
			screenPosition = myCamera.WorldToScreenPoint(worldPosition);
			GUI.Box (new Rect (screenPosition.x - healthBarLeft / 2, 
			                   Screen.height - screenPosition.y - barTop, 
			                   100/sizeBar, 
			                   healthBarHeight), 
			         string.Empty);
			// The box is 100/sizeBar pixels wide and the fill is healthBarLength/sizeBar. With
			// sizeBar 2 and half health, that is a 50 px box with a 25 px fill.
			GUI.DrawTexture(new Rect(screenPosition.x - healthBarLeft / 2, 
			                         Screen.height - screenPosition.y - barTop, 
			                         healthBarLength / sizeBar, healthBarHeight), 
			                GUIBar);
			GUI.Label(new Rect (screenPosition.x - labelWidth / 2, 
			                    Screen.height - screenPosition.y - labelTop, 
			                    labelWidth, 
			                    labelHeight), 
			          playerName, 
			          myStyle);
		}
	}

	void Update() 
	{
		healthBarLength = Mathf.Clamp (healthBarLength, 0.0f, 100.0f);
		// Percent of starting health, e.g. 60 of 100 gives 60. It goes negative once health drops
		// below zero.
		healthBarLength = (health / maxHealth) * 100;
		
		// Moves along the car's local negative y axis, scaled by frame time.
		transform.Translate (0f, currentSpeed * -Time.deltaTime, 0f);

        if (shooter.shooting)
        {
            Vector3 dir = player.transform.position - shooter.Roll.position;
            dir.y = 0;
            Quaternion rot = Quaternion.LookRotation(dir);
            shooter.Roll.rotation = Quaternion.Slerp(shooter.Roll.rotation, rot, shooter.rollSpeed * Time.deltaTime);
            // Fires one rocket each time the timer passes shotTime, then restarts the count from
            // zero.
            if (Vector3.Distance(transform.position, player.transform.position) <  shooter.startDistance) 
			{
				ShooterTimer += Time.deltaTime;
				if(ShooterTimer > shooter.shotTime)
				{
					Instantiate(shooter.roketPrefab, shooter.Point.position, shooter.Point.rotation);
					ShooterTimer = 0f;
				}
            }
        }

		if (policeLighter) 
		{
			// Red and blue ping-pong out of phase, and the light slides between local x -1 and 1.
			policeLight.color = new Color(Mathf.PingPong(Time.time * 5,1), 0, Mathf.PingPong(Time.time * 5 + 1,1));
			policeLight.transform.localPosition = new Vector3(Mathf.PingPong(Time.time * -5,2) - 1, policeLight.transform.localPosition.y, policeLight.transform.localPosition.z);
		}

        if (enemyMode == EnemyMode.Plane)
        {
            // Planes are removed from the root once more than 30 units ahead of the camera. Each
            // frame they close 2% of the x gap to the player.
            if (transform.position.z > Camera.main.transform.position.z + 30){
                Destroy(transform.root.gameObject);
            }
			transform.position = new Vector3(Mathf.Lerp(transform.position.x, player.transform.position.x, 0.02f), transform.position.y, transform.position.z);
        }else{
			// Ground vehicles are removed once the camera is more than 15 units past them.
			if (Camera.main.transform.position.z > transform.position.z + 15){
            		Destroy(gameObject);
			}
        }

		if(!rotateDisable)
		{
			RaycastHit hit;
			// Looks ahead along hiter's forward axis up to hitDistance. Without hiter, the else
			// branch runs every frame.
			if(hiter != null && Physics.Raycast(hiter.position, hiter.TransformDirection(Vector3.forward),out hit, hitDistance))
			{
				if(hit.transform.CompareTag("Player") && horn != null && !HornActive)
				{
					GameObject tmpHorn = Instantiate(horn, transform.position, Quaternion.identity);
					Destroy(tmpHorn, 2f);
					HornActive = true;
				}

				if(hit.transform.CompareTag("EnemyCar"))
				{
					Vector3 left = hiter.TransformDirection(Vector3.left);
					Vector3 carDir = hit.transform.position - transform.position;
					// The side is chosen only once per encounter, so the car keeps turning the
					// same way until the ray is clear.
					if(Way == 0)
					{
						if(Vector3.Dot(left, carDir) > 0)
						{
							Way = 1;
						}else
						{
							Way = 2;
						}
					}

					// A car on the left turns the heading 20 degrees to the right of straight (Y 180),
					// one on the right 20 degrees to the left.
					if(Way == 1)
					{
						transform.rotation = Quaternion.RotateTowards (transform.rotation, Quaternion.Euler(-90, -160, 0), 1f);
					}

					if(Way == 2)
					{
						transform.rotation = Quaternion.RotateTowards (transform.rotation, Quaternion.Euler(-90, 160, 0), 1f);
					}
				}
			}else
			{
				// A clear ray ends the encounter, so the next car ahead picks a side again.
				Way = 0;
				if(enemyMode != EnemyMode.Police)
				{
					// Turns back toward straight at 0.5 degrees per frame.
					transform.rotation = Quaternion.RotateTowards (transform.rotation, Quaternion.Euler(-90, 180, 0), 0.5f);
				}else
				{
					// Police siren volume eases toward 0 once the car is behind the camera, and
					// toward 1 otherwise.
					if(transform.position.z < Camera.main.transform.position.z)
					{
						policeLight.GetComponent<AudioSource>().volume = Mathf.Lerp(policeLight.GetComponent<AudioSource>().volume, 0, 0.02f);
					}else
					{
						policeLight.GetComponent<AudioSource>().volume = Mathf.Lerp(policeLight.GetComponent<AudioSource>().volume, 1, 0.02f);
					}
					if(player)
					{
						Vector3 dir = player.transform.position - transform.position;
						dir.y = 0;
						Quaternion rot = Quaternion.LookRotation(dir);
						// Turns toward the player at speedRotate times 0.02 degrees per frame
						// while farther than distance. The -90 x tilt keeps the model's base
						// orientation.
						if(Vector3.Distance(transform.position, player.transform.position) > distance)
						{
							transform.rotation = Quaternion.RotateTowards(transform.rotation, rot * Quaternion.Euler(-90,0,0), speedRotate * 0.02f);
						}
					}
				}
			}
		}

		Vector3 pos = transform.position;
		// Keeps the car inside the road's x range of -5.5 to 5.8.
		pos.x = Mathf.Clamp (transform.position.x, -5.5f, 5.8f);
		transform.position = pos;

		// Death needs health below zero, so health of exactly 0 leaves the car alive.
		if (health < 0) 
		{
            if (Coins.Length > 0)
            {
				// The int overload excludes the upper bound, so i is 0 to 7. Coins needs entries
				// up to index 6.
				int i = Random.Range(0, 8);

				// Slot 1 always drops. Slots 2 to 6 drop only when the player's matching stock is
				// low, and rockets and shields also need the upgrade saved in PlayerPrefs.
				if(i == 1 || (i == 2 && PlayerCarScript.BulletsAmount < 300) 
                            || (i == 3 && PlayerCarScript.RoketsAmount < 80 && PlayerPrefs.GetInt("CurrentRoket") > 0) 
						    || (i == 4 && PlayerCarScript.speeder < 50f) 
                            || (i == 5 && PlayerCarScript.Armor < 50f && PlayerPrefs.GetInt("CurrentShield") > 0) 
                            || i == 6 && PlayerCarScript.health < 70f 
                            )
				{
                    Instantiate(Coins[i], new Vector3(transform.position.x, 2f, transform.position.z), Quaternion.identity);
                }
                // Every i except 7 also scatters three Coins[0] around the wreck.
                if (i == 0 || i == 1 || i == 2 || i == 3 || i == 4 || i == 5 || i == 6)
                {
                    Instantiate(Coins[0], new Vector3(transform.position.x + 1f, 1f, transform.position.z), Quaternion.identity);
                    Instantiate(Coins[0], new Vector3(transform.position.x - 1f, 1f, transform.position.z), Quaternion.identity);
                    Instantiate(Coins[0], new Vector3(transform.position.x, 1f, transform.position.z + 1.7f), Quaternion.identity);
                }
            }

		    Instantiate(DetonatorPrefab, transform.position, Quaternion.identity);
			myCamera.GetComponent<GameMenu>().playerEnemysKill +=1;
			Camera.main.GetComponent<Thinksquirrel.CShake.CameraShake>().Shake();
			Destroy(gameObject);
		}
	}
}
