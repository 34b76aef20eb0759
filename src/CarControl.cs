/*
 * Drives the player's car. Awake loads ammo, boost, chosen weapons, shield and the vibration
 * setting from PlayerPrefs and enables the matching gun and launcher objects. Trigger contacts
 * collect pickups, and collisions with enemy cars and projectiles drain armor or health.
 * FixedUpdate clamps the stats, writes them to the HUD of the GameMenu on the main camera, fires
 * on cooldowns, and moves and tilts the car. Once health drops below one or the timer hits zero, a
 * one-time teardown saves progress, then time slows until the game is marked finished.
 */
using Thinksquirrel.CShake;
using UnityEngine;
using UnityEngine.UI;

public class CarControl : MonoBehaviour {

    [HideInInspector]
    public float speeder;
    [HideInInspector]
    public int BulletsAmount, RoketsAmount, GameScore, CurrentRocketNumber, CurrentGunNumber, CurrentShieldNumber, VibrationActive;
    [HideInInspector]
    public float health = 100, Armor = 100;
    public GameObject bulletHolePrefab, ExplosionDestroy, getHealthSound, getUtilitySound, getCoinSound;

    public Transform[] GunsShooterObject, RoketsShooterObject;
	public Transform roketShooter;
    public Transform[] bulletShooters;
    public Light[] brakeLights;
    public GameObject[] bulletPrefab;
    public GameObject[] roketPrefab;

    private int currentShooter;
    /// <summary>
    /// playerHit is the alpha of the red HUD overlay, capped at 0.8 and faded back to 0 over time.
    /// </summary>
    private float bulletTimer, roketTimer, currentPosY, playerHit,cameraShock;
    private GameMenu GameMenuScript;
    /// <summary>
    /// destroyed makes the teardown block in FixedUpdate run only once.
    /// </summary>
    private bool destroyed, onceBool = true;


    void Awake()
    {
        // PlayerPrefs.GetInt returns 0 for a missing key, so a first run starts with no ammo or
        // boost, gun 0, no rocket launcher, no shield and vibration off.
        BulletsAmount = PlayerPrefs.GetInt("CurrentBullets");
        RoketsAmount = PlayerPrefs.GetInt("CurrentRokets");
        speeder = PlayerPrefs.GetInt("CurrentSpeeders");
        CurrentRocketNumber = PlayerPrefs.GetInt("CurrentRoket");
        CurrentGunNumber = PlayerPrefs.GetInt("CurrentGun");
        CurrentShieldNumber = PlayerPrefs.GetInt("CurrentShield");
        VibrationActive = PlayerPrefs.GetInt("VibrationActive");

 		// Gun numbers 0..2 enable exactly one of three gun objects. The same number indexes
 		// bulletPrefab when firing, so both arrays must line up.
 		switch (CurrentGunNumber)
        {
            case 0:
                GunsShooterObject[0].gameObject.SetActive(true);
                GunsShooterObject[1].gameObject.SetActive(false);
                GunsShooterObject[2].gameObject.SetActive(false);
  			break;

            case 1:
                GunsShooterObject[0].gameObject.SetActive(false);
                GunsShooterObject[1].gameObject.SetActive(true);
                GunsShooterObject[2].gameObject.SetActive(false);
  			break;

            case 2:
                GunsShooterObject[0].gameObject.SetActive(false);
                GunsShooterObject[1].gameObject.SetActive(false);
                GunsShooterObject[2].gameObject.SetActive(true);
  			break;
        }

        // Launcher numbers 1..3 map to objects 0..2. Number 0 matches no case, so the objects keep
        // their scene state, and firing requires a number above 0.
        switch (CurrentRocketNumber)
        {
            case 1:
                RoketsShooterObject[0].gameObject.SetActive(true);
                RoketsShooterObject[1].gameObject.SetActive(false);
                RoketsShooterObject[2].gameObject.SetActive(false);
  			break;

            case 2:
                RoketsShooterObject[0].gameObject.SetActive(false);
                RoketsShooterObject[1].gameObject.SetActive(true);
                RoketsShooterObject[2].gameObject.SetActive(false);
  			break;

            case 3:
                RoketsShooterObject[0].gameObject.SetActive(false);
                RoketsShooterObject[1].gameObject.SetActive(false);
                RoketsShooterObject[2].gameObject.SetActive(true);
            break;
        }

        // The starting height is reapplied after every move, so translation and tilting never
        // change it.
        currentPosY = transform.localPosition.y;

        // Every HUD write and input read goes through this GameMenu, so it must sit on the main
        // camera.
        GameMenuScript = Camera.main.GetComponent<GameMenu>();
    }

    void OnTriggerEnter(Collider other)
    {
        // FixedUpdate sets health to exactly 0 at the end of a run, after which pickups are
        // ignored.
        if (health == 0)
            return;

        // Small coins give 10 points and big ones 25. The coin is flagged through Coin.Hit instead
        // of being destroyed here.
        if (other.CompareTag("CoinSmall"))
        {
            Instantiate(getCoinSound, transform.position, Quaternion.identity);
            GameMenuScript.scoreText.GetComponent<Animator>().Play(0);
            GameScore += 10;
            other.GetComponent<Coin>().Hit = true;
        }

        if (other.CompareTag("CoinBig"))
        {
            Instantiate(getCoinSound, transform.position, Quaternion.identity);
            GameMenuScript.scoreText.GetComponent<Animator>().Play(0);
            GameScore += 25;
            other.GetComponent<Coin>().Hit = true;
        }

        // A red timer counts as unclaimed and turns green once taken, so each one pays out once.
        // The integer Random.Range excludes its maximum, so this adds 10 to 19 seconds.
        if (other.CompareTag("Timer") && other.GetComponent<Renderer>().material.color == Color.red)
        {
            other.GetComponent<AudioSource>().Play();
            GameMenuScript.gameTimer += Random.Range(10, 20);
            other.GetComponent<Renderer>().material.color = Color.green;
        }

        if (other.CompareTag("Health"))
        {
            Instantiate(getHealthSound, transform.position, Quaternion.identity);
            // Adds 15 to 19 health, and the Armor pickup below adds 10 to 19; the cap of 100 is
            // applied in the next FixedUpdate.
            health += Random.Range(15, 20);
            Destroy(other.gameObject);
        }

        if (other.CompareTag("Armor"))
        {
            Instantiate(getUtilitySound, transform.position, Quaternion.identity);
            Armor += Random.Range(10, 20);
            Destroy(other.gameObject);
        }

        if (other.CompareTag("Speeder"))
        {
            Instantiate(getUtilitySound, transform.position, Quaternion.identity);
            // Boost, bullet and rocket pickups add 25, 80 and 25, capped later at 100, 999 and
            // 200.
            speeder += 25;
            Destroy(other.gameObject);
        }

        if (other.CompareTag("Bullets"))
        {
            Instantiate(getUtilitySound, transform.position, Quaternion.identity);
            BulletsAmount += 80;
            Destroy(other.gameObject);
        }

        if (other.CompareTag("Rokets"))
        {
            Instantiate(getUtilitySound, transform.position, Quaternion.identity);
            RoketsAmount += 25;
            Destroy(other.gameObject);
        }
    }

    void OnCollisionEnter(Collision collision)
    {

		if (collision.gameObject.CompareTag("EnemyCar"))
        {
            // Armor absorbs a hit only when a shield is chosen and Armor is not zero, and the
            // damage is divided by the shield number. For example, with shield 2 a roll of 16
            // costs 8 armor. A ram does 8 to 12 health damage, and only that path adds to the
            // overlay and shock.
            if (Armor == 0 || CurrentShieldNumber == 0)
            {
                health -= Random.Range(8f, 12f);
                playerHit += 0.2f;
                cameraShock += 3;
            }
            else
            {
               Armor -= Random.Range(10f, 20f) / CurrentShieldNumber;
            }

            if (VibrationActive==1)
                Handheld.Vibrate();
        }

        // Enemy projectiles are checked by the tag of the collider actually touched and are
        // destroyed on contact. Unlike rams, they always add overlay and shock whether or not
        // armor absorbs, and stronger bullet types add more.
        if (collision.collider.CompareTag("Bullet1Enemy"))
        {
            Destroy(collision.gameObject);
            if (Armor == 0 || CurrentShieldNumber == 0)
            {
                health -= Random.Range(5f, 10f);
            }
            else
            {
                Armor -= Random.Range(10f, 20f) / CurrentShieldNumber;
            }
            playerHit += 0.02f;
            cameraShock += 1;

            if (VibrationActive == 1)
                Handheld.Vibrate();
        }

        if (collision.collider.CompareTag("Bullet2Enemy"))
        {
            Destroy(collision.gameObject);
            if (Armor == 0 || CurrentShieldNumber == 0)
            {
                health -= Random.Range(5f, 10f);
            }
            else
            {
                Armor -= Random.Range(10f, 20f) / CurrentShieldNumber;
            }
            playerHit += 0.03f;
            cameraShock += 2;

            if (VibrationActive == 1)
                Handheld.Vibrate();
        }

        if (collision.collider.CompareTag("Bullet3Enemy"))
        {
            Destroy(collision.gameObject);
            if (Armor == 0 || CurrentShieldNumber == 0)
            {
                health -= Random.Range(5f, 10f);
            }
            else
            {
                Armor -= Random.Range(10f, 20f) / CurrentShieldNumber;
            }
            playerHit += 0.04f;
            cameraShock += 3;

            if (VibrationActive == 1)
                Handheld.Vibrate();
        }

        // Enemy rockets use the same damage rolls as bullets, differing only in overlay and shock
        // amounts.
        if (collision.collider.CompareTag("Roket1Enemy"))
        {
            Destroy(collision.gameObject);
            if (Armor == 0 || CurrentShieldNumber == 0)
            {
                health -= Random.Range(5f, 10f);
            }
            else
            {
                Armor -= Random.Range(10f, 20f) / CurrentShieldNumber;
            }
            playerHit += 0.02f;
            cameraShock += 3;

            if (VibrationActive == 1)
                Handheld.Vibrate();
        }

        if (collision.collider.CompareTag("Roket2Enemy"))
        {
            Destroy(collision.gameObject);
            if (Armor == 0 || CurrentShieldNumber == 0)
            {
                health -= Random.Range(5f, 10f);
            }
            else
            {
                Armor -= Random.Range(10f, 20f) / CurrentShieldNumber;
            }
            playerHit += 0.03f;
            cameraShock += 3;

            if (VibrationActive == 1)
                Handheld.Vibrate();
        }
    }
    void FixedUpdate()
    {
        // Health below 1 counts as dead, so a value such as 0.5 ends the run, as does the menu
        // timer reaching exactly 0.
        if (health < 1 || GameMenuScript.gameTimer == 0)
        {
            health = 0;
            GameMenuScript.healthText.text = "0";
            GetComponent<AudioSource>().mute = true;

           if (!destroyed)
           {
            	// Runs once: it shakes the camera, spawns the explosion and hides all children.
            	Camera.main.GetComponent<CameraShake>().Shake();
            	Instantiate(ExplosionDestroy, transform.position, Quaternion.identity);
             	foreach(Transform child in transform)
              		child.gameObject.SetActive(false);
                // Disabling the collider stops any further pickups and hits from reaching the
                // callbacks above.
                transform.GetComponent<Collider>().enabled = false;
            	// The run's score is added to the stored total, and ammo and boost are saved so
            	// the next Awake picks them up.
            	GameMenuScript.playerTotalScore += GameScore;
            	PlayerPrefs.SetInt("GameTotalScore", GameMenuScript.playerTotalScore);
            	PlayerPrefs.SetInt("CurrentBullets", BulletsAmount);
            	PlayerPrefs.SetInt("CurrentRokets", RoketsAmount);
            	PlayerPrefs.SetInt("CurrentSpeeders", (int)speeder);
            	destroyed= true;
 	    }

            	// Time scale drops by half the step delta each physics step. For example, with a
            	// 0.02 step it falls 0.01 per step, taking about 90 steps to go from 1 to below
            	// 0.1.
            	Time.timeScale = Mathf.MoveTowards(Time.timeScale, 0, Time.deltaTime / 2);
            
            if (Time.timeScale < 0.1f)
            {
                GameMenuScript.GameFinish = true;
                // Deactivating the car also stops this method from running again.
                gameObject.SetActive(false);
            }
            return;
        }

        // During a restart nothing below runs: no clamping, HUD updates, firing or movement.
        if (GameMenuScript.GameRestart)
            return;
        if(GameMenuScript.GamePuased&&onceBool)
        {
            onceBool = false;
            PlayerPrefs.SetInt("CurrentBullets", BulletsAmount);
            PlayerPrefs.SetInt("CurrentRokets", RoketsAmount);
            PlayerPrefs.SetInt("CurrentSpeeders", (int)speeder);
        }
        else
        {
            onceBool = true;
        }
        // Caps are applied here rather than in the callbacks, so values gathered since the last
        // step are brought back into range together.
        Armor = Mathf.Clamp(Armor, 0,100);
        health = Mathf.Clamp(health, 0, 100);
        speeder = Mathf.Clamp(speeder, 0, 100);
        playerHit = Mathf.Clamp(playerHit,0,0.8f);
        BulletsAmount = Mathf.Clamp(BulletsAmount, 0, 999);
        RoketsAmount = Mathf.Clamp(RoketsAmount, 0, 200);

        // The overlay fades at 0.2 alpha per second above 20 health and at 0.125 per second
        // otherwise. A full 0.8 overlay therefore clears in 4 s, or 6.4 s when health is low.
        if (health > 20)
        {
            playerHit = Mathf.MoveTowards(playerHit, 0, Time.deltaTime / 5);
        }
        else
        {
            playerHit = Mathf.MoveTowards(playerHit, 0, Time.deltaTime / 8);
        }

        // Only the alpha varies: the overlay is pure red, as strong as playerHit.
        GameMenuScript.healthUI.color = new Color(1, 0, 0, playerHit);
        GameMenuScript.healthText.text = ((int)health).ToString();
        GameMenuScript.bulletsText.text = BulletsAmount.ToString();
        GameMenuScript.roketsText.text = RoketsAmount.ToString();
        GameMenuScript.speederText.text = ((int)speeder).ToString();
        GameMenuScript.armorText.text = ((int)Armor).ToString();
        GameMenuScript.scoreText.text = GameScore.ToString();
        GameMenuScript.playerScore = GameScore;

        // An active boost drains 10 units per second, so a full 100 lasts 10 s. At zero it resets
        // speederX and turns boost off.
        if (GameMenuScript.SpeederActive)
        {
            speeder = Mathf.MoveTowards(speeder, 0, Time.deltaTime * 10);

            if (speeder == 0)
            {
                GameMenuScript.speederX = 0;
                GameMenuScript.SpeederActive = false;
            }
        }
        //BULLET SHOOTING
        if (GameMenuScript.BulletShoot)
        {

            // Shooters are used in turn: the index is incremented and then wrapped, so with two
            // shooters the shots go 1, 0, 1, and so on. Each shot also ejects a bulletHolePrefab
            // with a random sideways push, removed after 1 s.
            if (bulletTimer == 0 && BulletsAmount > 0)
            {
                currentShooter++;
                currentShooter = (int)Mathf.Repeat(currentShooter, bulletShooters.Length);
                Instantiate(bulletPrefab[CurrentGunNumber], bulletShooters[currentShooter].position, Quaternion.identity);
                GameObject particle = Instantiate(bulletHolePrefab, bulletShooters[currentShooter].position, Quaternion.Euler(90,0,0));
                particle.GetComponent<Rigidbody>().AddForce(Random.Range(-500,500),500, 0);

                Destroy(particle, 1);

                // The 0.7 cooldown counts down at 5 per second, giving about 0.14 s between shots,
                // or at 10 per second while boosting.
                bulletTimer = 0.7f;
                BulletsAmount--;
            }

            if (GameMenuScript.SpeederActive)
                bulletTimer = Mathf.MoveTowards(bulletTimer, 0, Time.deltaTime * 10);
            else
                bulletTimer = Mathf.MoveTowards(bulletTimer, 0, Time.deltaTime * 5);
        }
        else
        {
            // Releasing fire clears the cooldown, so the next press shoots at once.
            bulletTimer = 0;
        }

        //ROKET SHOOTING
        if (GameMenuScript.RoketShoot)
        {
            // The cooldown of 2 gives about 0.4 s between volleys, or 0.2 s while boosting.
            if (roketTimer == 0 && RoketsAmount > 0 && CurrentRocketNumber > 0)
            {
                if (CurrentRocketNumber==1 || CurrentRocketNumber == 2)
                {
                    // Launchers 1 and 2 fire prefab 0 or 1 from a single point.
                    Instantiate(roketPrefab[Mathf.Clamp(CurrentRocketNumber - 1, 0, 3)], roketShooter.position, Quaternion.identity);
                    RoketsAmount--;
                }

                if (CurrentRocketNumber == 3)
                {
                    // Launcher 3 fires four copies of prefab 0, offset 1 and 0.2 units to each
                    // side, and costs four rockets.
                    Instantiate(roketPrefab[0], roketShooter.position + Vector3.right, Quaternion.identity);
                    Instantiate(roketPrefab[0], roketShooter.position + Vector3.right / 5, Quaternion.identity);
                    Instantiate(roketPrefab[0], roketShooter.position + Vector3.left / 5, Quaternion.identity);
                    Instantiate(roketPrefab[0], roketShooter.position + Vector3.left, Quaternion.identity);
                    RoketsAmount -= 4;
                }

                roketTimer = 2;
                // This keeps the count from going negative when fewer than four rockets remain
                // before a four-rocket volley.
                RoketsAmount = Mathf.Clamp(RoketsAmount, 0, 200);
            }

            if (GameMenuScript.SpeederActive)
                roketTimer = Mathf.MoveTowards(roketTimer, 0, Time.deltaTime * 10);
            else
                roketTimer = Mathf.MoveTowards(roketTimer, 0, Time.deltaTime * 5);
        }
        else
        {
            roketTimer = 0;
        }

        //MOVEMENT
        transform.Translate(GameMenuScript.Horizontal * (Time.deltaTime*15), 0, GameMenuScript.Vertical * (Time.deltaTime*15)- Time.deltaTime);
		Vector3 pos= transform.localPosition;
        pos.x = Mathf.Clamp(transform.localPosition.x,-5.5f,5.8f);
        pos.z= Mathf.Clamp(transform.localPosition.z, 5f,25f);
        pos.y = currentPosY;

        transform.localPosition = pos;
        // The car tilts toward a pitch of Vertical*3, a yaw of Horizontal*20 and a roll of
        // Horizontal*5 degrees, turning at up to 100 degrees per second.
        transform.rotation = Quaternion.RotateTowards(transform.rotation, Quaternion.Euler( GameMenuScript.Vertical*3, GameMenuScript.Horizontal * 20, GameMenuScript.Horizontal*5), Time.deltaTime *100);

        foreach(Light light in brakeLights)
        {
            // Negative vertical input brightens the brake lights toward 8 at 25 per second;
            // otherwise they dim to 0 at 40 per second.
            if(GameMenuScript.Vertical < 0)
                light.intensity =  Mathf.MoveTowards(light.intensity, 8, Time.deltaTime * 25);
            else
                light.intensity = Mathf.MoveTowards(light.intensity, 0, Time.deltaTime * 40);

        }

        // Engine pitch eases 5% of the remaining gap per step toward 2 when vertical input is
        // below 0.1, and toward 3 otherwise.
        if (GameMenuScript.Vertical < 0.1f)
            GetComponent<AudioSource>().pitch = Mathf.Lerp(GetComponent<AudioSource>().pitch, 2, 0.05f);
        else
            GetComponent<AudioSource>().pitch = Mathf.Lerp(GetComponent<AudioSource>().pitch, 3, 0.05f);
    }
}
