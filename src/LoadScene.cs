/*
 * Builds the endless track around the player's car. It keeps four road segments chained end to
 * end, recycles the oldest when the player nears the last, lays coins and pickups along each new
 * segment, and keeps a queue of enemy cars spread ahead of the player. Roads, cars and props all
 * come from and return to ObjectPool. InCarDir answers, through inter, whether another tracked car
 * lies just ahead of a given car.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoadScene : MonoBehaviour
{
    public static LoadScene inter;
    public Road startRoad;

    /// <summary>
    /// End of the farthest road before a new one is chained; the next batch of props starts at its
    /// z. It is zero for the batch placed in Awake.
    /// </summary>
    Vector3 endPos;

    GameObject goldObj;
    GameObject N2OObj;
    GameObject invincibleObj;
    GameObject magnetObj;

    /// <summary>
    /// Ordered oldest first: index 0 is the segment behind the player and the last is the farthest
    /// ahead.
    /// </summary>
    List<Road> inSceneRoad = new List<Road>();

    /// <summary>
    /// Kept in order of z, since each new car is placed beyond the last one, so index 0 is the
    /// rearmost.
    /// </summary>
    List<Car> inSceneCar = new List<Car>();

    public List<Car> getSceneCar
    {
        get { return inSceneCar; }
    }

    void Awake()
    {
        inter = this;

        // The first segment is instantiated directly rather than taken from the pool, then AddRoad
        // chains three more onto it.
        GameObject road = (GameObject)Instantiate(startRoad.gameObject);
        goldObj = Resources.Load("Props/Gold", typeof(GameObject)) as GameObject;
        N2OObj = Resources.Load("Props/N2O", typeof(GameObject)) as GameObject;
        invincibleObj = Resources.Load("Props/Invincible", typeof(GameObject)) as GameObject;
        magnetObj = Resources.Load("Props/Magnet", typeof(GameObject)) as GameObject;

        Road roadObj = road.GetComponent<Road>();

        inSceneRoad.Add(roadObj);
        AddRoad();

        AddCar();
        AddProps();


    }
    void Start()
    {
    }

    void Update()
    {
        if (GameDate.gameStatus == GameStatus.GameOver)
        {
            return;
        }

        // When the player is within 300 units of the farthest segment's origin, the oldest goes
        // back to the pool and a new one is chained at the far end; endPos is read before AddRoad,
        // so the props cover the segment just added.
        if (Vector3.Distance(inSceneRoad[inSceneRoad.Count - 1].transform.position,
            GameManger.getCurCar.transform.position) < 300)
        {
            ObjectPool.HidRoad(inSceneRoad[0]);
            inSceneRoad.Remove(inSceneRoad[0]);
            endPos = inSceneRoad[inSceneRoad.Count - 1].endPoint.position;
            AddRoad();
            AddProps();
        }

        if (inSceneCar.Count > 0)
        {
            // A car more than 20 units behind the player is recycled, at most one per frame.
            if (GameManger.getCurCar.transform.position.z - inSceneCar[0].transform.position.z > 20)
            {
                ObjectPool.HidCar(inSceneCar[0]);
                inSceneCar.Remove(inSceneCar[0]);

            }

            // Adds a car whenever the farthest one is less than 120 units ahead. The list is only
            // refilled while it holds a car; Awake seeds it with one.
            if (GameManger.getCurCar.transform.position.z - inSceneCar[inSceneCar.Count - 1].transform.position.z > -120)
            {
                AddCar();
            }
        }
    }

    void AddRoad()
    {
        while (inSceneRoad.Count < 4)
        {
            inSceneRoad.Add(ObjectPool.AddRoad(inSceneRoad[inSceneRoad.Count - 1].GetRandomConnectRoad(),
                inSceneRoad[inSceneRoad.Count - 1]));
        }
    }


    void AddCar()
    {
        // Lane 0–3 and gap 20–79 come from the integer overload, whose upper bound is exclusive.
        // Lanes map to x = -9.75, -3.25, 3.25 and 9.75.
        int trackNumber = Random.Range(0, 4);//车轨道
        float posZ = Random.Range(20, 80);//车坐标Z
        float posX = (trackNumber - 2) * 6.5f + 3.25f;
        float myPosZ = posZ + GameManger.getCurCar.transform.position.z;

        // With cars present the gap is measured from the farthest car, not from the player.
        if (inSceneCar.Count > 0) { myPosZ = posZ + inSceneCar[inSceneCar.Count - 1].transform.position.z; }


        Car car = ObjectPool.AddCar(GameManger.getCarContainer.GetRandomEnemyCar(),
            new Vector3(posX, 0, myPosZ));
        car.SetTrackNumber(trackNumber);
        inSceneCar.Add(car);

    }

    void AddProps()
    {
        // Four rows of ten items, each row in one random lane; items are 4 apart and rows start 70
        // apart, so a batch spans endPos.z to endPos.z + 246.
        for (int i = 0; i < 4; i++)
        {
            int trackNumber = Random.Range(0, 4);//车轨道
            for (int j = 0; j < 10; j++)
            {
                GameObject go = goldObj;
                // About 2% of items are special, (0.03 - 0.01) / 0.99, split evenly among nitro,
                // magnet and invincibility; the rest are gold.
                float isSpecial = Random.Range(0.01f, 1.0f);
                if (isSpecial < 0.03f)
                {
                    int isType = Random.Range(0, 3);
                    switch (isType)
                    {
                        case 0:
                            go = N2OObj;
                            break;
                        case 1:
                            go = magnetObj;
                            break;
                        case 2:
                            go = invincibleObj;
                            break;
                    }
                }
                Vector3 goPosition = new Vector3((trackNumber - 2) * 6.5f + 3.25f, 0, i * 70 + j * 4 + endPos.z);

                ObjectPool.AddObject(ObjectType.Props, go, goPosition);
            }
        }
    }


    /// <summary>
    /// AI是否防碰撞检测
    /// </summary>
    public static bool InCarDir(Car obj, float dir)
    {
        // True when some other tracked car is ahead of obj by more than 0 and less than dir on z,
        // and within 1 unit of it on x.
        for (int i = 0; i < inter.getSceneCar.Count; i++)
        {
            if (inter.getSceneCar[i] != obj)
            {
                float z = inter.getSceneCar[i].transform.position.z -
                    obj.transform.position.z;
                float x = Mathf.Abs(inter.getSceneCar[i].transform.position.x -
                    obj.transform.position.x);
                if (z < dir && z > 0 && x < 1)
                {
                    return true;
                }
            }
        }
        return false;
    }
}
