/*
 * Builds the endless road and its contents around the moving main camera, parenting every spawned
 * object to this transform. Speed-scaled countdowns control the spawns. Every 2 units there are
 * side props and level checks, and cars come when the game has started. Road tiles are chained
 * 13.2 units apart ahead of the camera. The level rises after 30 s and raises GameMenu.speed,
 * which speeds up those countdowns. Children more than 25 units behind the camera are removed.
 */
using UnityEngine;

public class RoadMaker : MonoBehaviour {

	public Transform mainCamera;
	public Transform currentRoadPart;
	public GameObject roadPart;
	public GameObject levelObject;
	public GameObject enemyPlane;
    public GameObject timerPrefab;
    public GameObject[] enemyCars;
	GameMenu gameMenuScript;
	public RoadPartsClass[] RightParts;
	public RoadPartsClass[] LeftParts;
	float PartInsTimer = 0f;
	float CarInsTimer = 0f;
	float PlaneInsTimer = 0f;
    float TimePrefabInsTimer = 0f;
	[HideInInspector]
	public float gameTime = 0f;
	int currentLevel = 1;

	[System.Serializable] public class RoadPartsClass 
	{
		public GameObject Part;
		/// <summary>
		/// Range gives the x span where the part may be placed, from Range.x to Range.y.
		/// </summary>
		public Vector2 Range;
	}

	void Awake()
	{
		gameMenuScript = mainCamera.GetComponent<GameMenu>();
	}

	void Update()
	{
		gameTime +=  Time.deltaTime;
        TimePrefabInsTimer += Time.deltaTime;

		gameMenuScript.currentLevelText.text = "LEVEL " + currentLevel.ToString();
		gameMenuScript.playerCurrentLevel = currentLevel;
		// MoveTowards lands exactly on 0, so the equality test fires once per countdown.
		if (PartInsTimer == 0f) 
		{
			// RightParts
			int i = Random.Range(0, RightParts.Length);
			GameObject objR = Instantiate(RightParts[i].Part, new Vector3(Random.Range(RightParts[i].Range.x,RightParts[i].Range.y), 
                                                                                       0f, mainCamera.position.z + Random.Range(50f,60f)), Quaternion.identity);

			// LeftParts
			int j = Random.Range(0, LeftParts.Length);
			GameObject objL = Instantiate(LeftParts[j].Part, new Vector3(Random.Range(LeftParts[j].Range.x,LeftParts[j].Range.y), 
                                                                                      0f, mainCamera.position.z + Random.Range(50f,60f)), Quaternion.identity);

            // Timer
            if (TimePrefabInsTimer > 12)
            {
                GameObject objTimer = Instantiate(timerPrefab,
                        new Vector3(Random.Range(-5f, 5f), 0f, mainCamera.position.z + 50f), Quaternion.Euler(0, -180, 0));
                objTimer.transform.parent = transform;
                TimePrefabInsTimer = 0;
            }

			// Level
			if(gameTime > 30)
			{
				currentLevel++;
				GameObject objLevel = Instantiate(levelObject, 
                                                               new Vector3(0f, 0f, mainCamera.position.z + 50), Quaternion.identity);
				objLevel.transform.parent = transform;
				objLevel.GetComponent<Level>().TextMesh3D.text = "LEVEL " + currentLevel.ToString();
				// A higher speed shortens every countdown in this class, since each one counts
				// down by deltaTime times speed.
				gameMenuScript.speed += 0.25f;
				gameMenuScript.currentLevelText.GetComponent<Animator>().Play(0);
				gameTime = 0f;
			}

			objR.transform.parent = transform;
			objL.transform.parent = transform;
			PartInsTimer = 2f;
		}else
		{
			// At speed 1 props come every 2 s; at speed 2 every 1 s.
			PartInsTimer = Mathf.MoveTowards(PartInsTimer, 0f, Time.deltaTime * gameMenuScript.speed);
		}
		
		// A new tile is added 13.2 units past the last one whenever the camera is within 39.6
		// units, which is three tiles, of it.
		if(mainCamera.position.z > currentRoadPart.position.z - 39.6f)
		{
			// Instantiate Road
			GameObject obj = Instantiate(roadPart, currentRoadPart.position, Quaternion.identity);
			obj.transform.position = currentRoadPart.position + new Vector3(0,0,13.2f);
			obj.transform.parent = transform;
			currentRoadPart = obj.transform;
		}
		
		if(gameMenuScript.GameStart)
		{
			if(CarInsTimer == 0f)
			{
				// The upper bound is exclusive, so level 1 spawns only the first car type and each
				// later level unlocks one more.
				GameObject objCar = Instantiate(enemyCars[Random.Range(0, Mathf.Clamp(currentLevel, 0, enemyCars.Length))], 
				                                             new Vector3(Random.Range(-5.0f, 5.0f), 0f, mainCamera.position.z + 45), 
				                                             Quaternion.identity);
				// Planes appear only once the level exceeds the number of car types. They spawn 10
				// units behind the camera at height 7, then wait 120 speed-scaled seconds.
				if(PlaneInsTimer == 0f && currentLevel > enemyCars.Length)
				{
					Instantiate(enemyPlane, new Vector3(Random.Range(-5.0f, 5.0f), 
					                                                                       7f, mainCamera.position.z - 10f), 
					                                               Quaternion.Euler(-90, 180, 0));
					PlaneInsTimer = 120;
				}
				objCar.transform.parent = transform;
				// The delay shrinks with level, e.g. level 5 gives 1.5 - 0.2 = 1.3, and stays at 1.2
				// from level 8 on.
				CarInsTimer = 1.5f - (currentLevel/25f);
				CarInsTimer = Mathf.Clamp(CarInsTimer, 1.2f, 2.0f);
			}else
			{
				CarInsTimer = Mathf.MoveTowards(CarInsTimer, 0f, Time.deltaTime * gameMenuScript.speed);
				// The plane countdown only moves on frames when no car spawns.
				PlaneInsTimer = Mathf.MoveTowards(PlaneInsTimer, 0f, Time.deltaTime * gameMenuScript.speed);
			}
		}
		
		foreach(Transform child in transform)
		{
			// Removes any child once the camera is more than 25 units past it.
			if(mainCamera.position.z > child.position.z + 25)
			{
				Destroy(child.gameObject);
			}
		}
	}
}
