/*
 * Recycles game objects instead of destroying them. Inactive objects wait in lists keyed by the
 * ObjectType name, parented under one persistent ObjectPool root. AddObject hands back a waiting
 * object whose name matches the prefab's, or instantiates a new one, and HideObject deactivates an
 * object and puts it back in its list. The road and car helpers wrap these two calls and set what
 * a reused object needs, such as a road's attach point or a car's physics state.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectPool
{
    /// <summary>
    /// Holds only inactive objects: one is removed when handed out and added back when hidden.
    /// Within a type, prefabs are told apart by name.
    /// </summary>
    static Dictionary<string, List<GameObject>> poolObjects = new Dictionary<string, List<GameObject>>();

    static GameObject objectPool;

    /// <summary>
    /// Builds the root once and prewarms 40 gold and 4 of each other pickup. objectPool is assigned
    /// before prewarming, so the HideObject calls made inside do not call Init again.
    /// </summary>
    public static void Init()
    {
        if (objectPool == null)
        {
            GameObject go = new GameObject();
            go.name = "ObjectPool";
            // The root survives scene loads, so objects waiting in the lists are not destroyed
            // with the scene.
            GameObject.DontDestroyOnLoad(go);
            objectPool = go;

            //金币
            GameObject goldObj = Resources.Load("Props/Gold", typeof(GameObject)) as GameObject;
            InitAddObject(ObjectType.Props, goldObj, 40);

            GameObject N2OObj = Resources.Load("Props/N2O", typeof(GameObject)) as GameObject;
            InitAddObject(ObjectType.Props, N2OObj, 4);

            GameObject invincibleObj = Resources.Load("Props/Invincible", typeof(GameObject)) as GameObject;
            InitAddObject(ObjectType.Props, invincibleObj, 4);

            GameObject magnetObj = Resources.Load("Props/Magnet", typeof(GameObject)) as GameObject;
            InitAddObject(ObjectType.Props, magnetObj, 4);
        }
    }

    /// <summary>
    /// 初始化添加
    /// </summary>
    public static void InitAddObject(ObjectType type, GameObject go, int number)
    {
        // All copies are created before any is hidden; hiding each one at once would let the next
        // AddObject reuse it, leaving a single instance.
        List<GameObject> objs = new List<GameObject>();
        for (int i = 0; i < number; i++)
        {
            GameObject obj = AddObject(type, go);
            objs.Add(obj);
        }
        for (int i = 0; i < objs.Count; i++)
        {
            HideObject(type, objs[i]);
        }
    }

    /// <summary>
    /// 添加游戏物体
    /// </summary>
    public static GameObject AddObject(ObjectType type, GameObject obj)
    {
        return AddObject(type, obj, Vector3.zero, null);
    }
    /// <summary>
    /// 添加游戏物体
    /// </summary>
    public static GameObject AddObject(ObjectType type, GameObject obj, Vector3 pos)
    {
        return AddObject(type, obj, pos, null);
    }
    /// <summary>
    /// 添加游戏物体
    /// </summary>
    public static GameObject AddObject(ObjectType type, GameObject obj, Vector3 pos, Transform parent)
    {
        string objType = type.ToString();
        if (!poolObjects.ContainsKey(objType))
        {
            poolObjects.Add(objType, new List<GameObject>());
        }
        List<GameObject> objs = poolObjects[objType];

        if (objs.Count > 0)
        {
            // Linear search for the first waiting object with the prefab's name; it is activated,
            // placed, reparented and taken out of the list.
            for (int i = 0; i < objs.Count; i++)
            {
                if (objs[i].name == obj.name)
                {
                    GameObject go = objs[i];
                    go.SetActive(true);
                    go.transform.position = pos;
                    go.transform.parent = parent;
                    objs.Remove(go);
                    return go;
                }
            }
        }
        GameObject temp = (GameObject)GameObject.Instantiate(obj);
        // Instantiate gives the copy a changed name, so it is renamed to the prefab's; otherwise
        // AddObject could never match it once hidden.
        temp.name = obj.name;
        temp.transform.position = pos;
        temp.transform.parent = parent;

        return temp;
    }

    /// <summary>
    /// 隐藏游戏物体
    /// </summary>
    public static void HideObject(ObjectType type, GameObject obj)
    {
        string objType = type.ToString();
        if (!poolObjects.ContainsKey(objType))
        {
            poolObjects.Add(objType, new List<GameObject>());
        }

        List<GameObject> objs = poolObjects[objType];

        objs.Add(obj);

        obj.SetActive(false);
        if (objectPool == null)
        {
            Init();
        }
        obj.transform.parent = objectPool.transform;
    }



    /// <summary>
    /// 添加路
    /// </summary>
    public static Road AddRoad(Road obj)
    {
        return AddRoad(obj, null);
    }
    /// <summary>
    /// 添加路
    /// </summary>
    public static Road AddRoad(Road obj, Road parent)
    {
        // A road is placed at the previous road's endPoint, or at the origin without one, which is
        // how segments chain end to end.
        GameObject go = AddObject(ObjectType.Road, obj.gameObject, parent != null ? parent.endPoint.position : Vector3.zero);
        Road road = go.GetComponent<Road>();
        return road;
    }
    /// <summary>
    /// 隐藏路
    /// </summary>
    public static void HidRoad(Road obj)
    {
        HideObject(ObjectType.Road, obj.gameObject);
    }

    /// <summary>
    /// 添加Car
    /// </summary>
    public static Car AddCar(Car car, Vector3 pos)
    {
        GameObject go = AddObject(ObjectType.Car, car.gameObject, pos);
        Car objCar = go.GetComponent<Car>();
        // A reused car can still carry rotation and motion from its last use, so rotation and
        // velocities are zeroed, gravity turned off and the collider made a trigger before Init.
        go.transform.localEulerAngles = Vector3.zero;

        if (go.rigidbody != null)
        {
            go.rigidbody.useGravity = false;
            go.rigidbody.velocity = Vector3.zero;
            go.rigidbody.angularVelocity = Vector3.zero;
            if (go.collider != null)
            {
                go.collider.isTrigger = true;
            }
        }
        objCar.Init();
        return objCar;
    }
    /// <summary>
    /// 隐藏Car
    /// </summary>
    public static void HidCar(Car car)
    {
        // LoadScene calls this for cars left behind the player.
        HideObject(ObjectType.Car, car.gameObject);
    }
}
