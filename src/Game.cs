/*
 * Keeps an endless road going: whenever Globals.createNewRoadNotification is set, a random road
 * prefab is spawned from a pool, placed ahead of the newest road, and the oldest is despawned.
 * Three slots road_dynamic_1 to 3 act as a queue, with totalRoadsCreated choosing which slot is
 * filled; cleanUpQueue resets that count to start a new cycle. Each new road also raises the
 * player's normal and boost speeds by one step up to a cap.
 */
using UnityEngine;
using PathologicalGames;

public class Game : MonoBehaviour
{
	public AccelerometerControl accelerometerControl;
	public GameObject spaceship;

	public GameObject explotionPrefab;
	Vector3 explotionPosition;
	float explotionLength=4.0f;
    float offsetColliderWithExplotion = 5.0f;

	bool isExplotionInProgress;

	public Rect pauseBtn_pos;
	public Texture pauseBtn_texture;
	
	public Rect resumeBtn_pos;
	public Rect restartBtn_pos;

    GameObject explotion;
    float explotionElapseSeconds;
    float explotionLastUpdate;

    public bool isMainRoad = true;

    public GameObject Road_Main;
    public GameObject[] Roads;

    public GameObject road_dynamic_1;
    public GameObject road_dynamic_2;
    public GameObject road_dynamic_3;

    private SpawnPool pool;
    public int totalRoadsCreated=0;
    public int maxRoads = 5;

	public GameObject topBar;
	public GameObject bottomBar;

    public float bosterAccelerationLastUpdate;
    public float boosterAccelerationElapseSeconds;

	void Start()
	{
		// Overrides any inspector value for maxRoads.
		maxRoads = 999;
		// The pool must exist before any spawn or despawn in createDynamicRoad and
		// pickedRandomRoad.
		pool = PoolManager.Pools.Create("Building Spawner");
	}
	
    void Update()
    {
        createDynamicRoad();
    }

    void createDynamicRoad()
    {
        if (Globals.createNewRoadNotification)
        {
			// Speeds rise 0.8 per road while NormallSpeed is at most 60: starting from 30, 38
			// increments end at 60.4, and SonicSpeed rises by the same 30.4.
			if(accelerometerControl.NormallSpeed <= 60){
			accelerometerControl.NormallSpeed = accelerometerControl.NormallSpeed + 0.8f;
			accelerometerControl.SonicSpeed = accelerometerControl.SonicSpeed + 0.8f;
			accelerometerControl.SonicSpeed1 = accelerometerControl.SonicSpeed1 + 0.8f;
			}
            totalRoadsCreated++;
            // Clearing the flag limits each notification to exactly one new road.
            Globals.createNewRoadNotification = false;
            GameObject newRoad = pickedRandomRoad();
            // Names repeat after cleanUpQueue resets the count.
            newRoad.name = "Road_" + totalRoadsCreated.ToString();

            // First road: on the initial run it goes ahead of Road_Main. After a reset it replaces
            // slots 1 and 2 and follows slot 3, which is kept until the count reaches 3 again.
            if (totalRoadsCreated == 1)
            {
				if (isMainRoad)
				{
					road_dynamic_1 = newRoad;
					newRoad.transform.position = new Vector3(0, 8.84f, Road_Main.transform.localPosition.z + Globals.buildNewRoadAtOffset+2535);
					isMainRoad = false;
				}
				else
				{
					Debug.Log("1");
					pool.Despawn(road_dynamic_1.transform);
					pool.Despawn(road_dynamic_2.transform);
					road_dynamic_1 = newRoad;
					newRoad.transform.position = new Vector3(0, 8.84f, road_dynamic_3.transform.localPosition.z + Globals.buildNewRoadAtOffset);
				}
            }

            else if (totalRoadsCreated == 2)
            {
				Debug.Log("2");
                road_dynamic_2 = newRoad;
                newRoad.transform.position = new Vector3(0, 8.84f, road_dynamic_1.transform.localPosition.z + Globals.buildNewRoadAtOffset);
            }

            else if (totalRoadsCreated == 3)
            {
				Debug.Log("3");
                // Slot 3 is empty during the first cycle, so it is only despawned when it holds a
                // road.
                if (road_dynamic_3 != null) pool.Despawn(road_dynamic_3.transform);
                road_dynamic_3 = newRoad;
                newRoad.transform.position = new Vector3(0, 8.84f, road_dynamic_2.transform.localPosition.z + Globals.buildNewRoadAtOffset);
            }

            else
            {
				Debug.Log("4");
                // Steady state: drop the oldest road and shift the queue; after the shift
                // road_dynamic_2 holds the previous newest road, which the new one follows.
                pool.Despawn(road_dynamic_1.transform);
                road_dynamic_1 = road_dynamic_2;
                road_dynamic_2 = road_dynamic_3;
                road_dynamic_3 = newRoad;
                newRoad.transform.position = new Vector3(0, 8.84f, road_dynamic_2.transform.localPosition.z + Globals.buildNewRoadAtOffset);
            }
			
        }
    }

    public void cleanUpQueue()
    {
        // The next notification then takes the count-1 branch.
        Road_Main.SetActive(false);
        totalRoadsCreated = 0;
    }

    GameObject pickedRandomRoad()
    {
        // The integer Random.Range excludes the upper bound, so any index into Roads can be
        // picked.
        int value = Random.Range(0, Roads.Length);
        GameObject newPart = pool.Spawn(Roads[value].transform).gameObject;
        newPart.SetActive(true);
        // Pooled instances are reused, so the collided flag is reset each time one is spawned.
        newPart.GetComponentInChildren<RoadCreator>().collided = false;
        return newPart;
    }
}
