/*
 * Moves one car each frame, and only while the game status is Gaming. The player's car, the one
 * GameManger.getCurCar returns, accelerates up to a cap, steers from the Horizontal axis and turns
 * its distance along z into the score. Every other car keeps a fixed speed and slides toward the
 * centre of its track, switching to a neighbouring track when LoadScene reports a car ahead.
 * Trigger contacts on the player's car collect props, knock cars away while invincible, or end the
 * game, and Init resets speed, N2O and flags before a run.
 */
using UnityEngine;

/// <summary>
/// 车子，GameManger.getCurCar是玩家的车，其他的是路上的车
/// </summary>
public class Car : MonoBehaviour
{
    /// <summary>
    /// 是否在使用氮气
    /// </summary>
    public bool isUseN2O;

    /// <summary>
    /// 是否无敌
    /// </summary>
    public bool invincible;

    /// <summary>
    /// 当前速度
    /// </summary>
    public float speed;

    float n2o;

    /// <summary>
    /// 车道 0..3
    /// </summary>
    int trackNumber;

    /// <summary>
    /// 氮气量
    /// </summary>
    public float N2O
    {
        get { return n2o; }
        set { n2o = Mathf.Clamp(value, 0, GameSetting.car_maxN2O); }
    }

    bool isPlayer
    {
        get { return GameManger.getCurCar == this; }
    }

    float trackPosX
    {
        // Track centres are 6.5 apart: track 0 gives (0 - 2) * 6.5 + 3.25 = -9.75, then -3.25,
        // 3.25 and 9.75 for track 3.
        get { return (trackNumber - 2) * 6.5f + 3.25f; }
    }

    public void Init()
    {
        invincible = false;
        isUseN2O = false;
        N2O = 0;
        // The player starts from rest; traffic gets a fixed speed of 30 to 60 percent of the top
        // speed.
        speed = isPlayer ? 0 : Random.Range(0.3f, 0.6f) * GameSetting.car_maxMoveSpeed;
    }

    public void UseN2O(bool isUse)
    {
        isUseN2O = isUse;
    }

    public void Invincible()
    {
        invincible = true;
    }

    public void SetTrackNumber(int number)
    {
        trackNumber = number;
    }

    void Update()
    {
        if (GameDate.gameStatus != GameStatus.Gaming)
        {
            return;
        }
        Vector3 pos = transform.position;
        if (isPlayer)
        {
            speed = Mathf.Min(speed + GameSetting.car_maxAccel * Time.deltaTime, GameSetting.car_maxMoveSpeed);
            pos.x = Mathf.Clamp(pos.x + Input.GetAxis("Horizontal") * GameSetting.car_maxShiftSpeed * Time.deltaTime,
                -GameSetting.maxShiftDir, GameSetting.maxShiftDir);
            pos.z += speed * GameDate.speedMultiple * Time.deltaTime;
            GameDate.gameScore = (int)pos.z;
        }
        else
        {
            //前面有车就换到旁边的车道
            if (!GameSetting.aiShiftOff && pos.x == trackPosX && LoadScene.InCarDir(this, 10))
            {
                // Edge tracks can only move inward (0 to 1, 3 to 2); middle tracks go one left or
                // right at random.
                SetTrackNumber(trackNumber == 0 ? 1 : (trackNumber == 3 ? 2 : trackNumber + Random.Range(0, 2) * 2 - 1));
            }
            pos.x = Mathf.MoveTowards(pos.x, trackPosX, GameSetting.car_maxShiftSpeed * Time.deltaTime);
            pos.z += speed * Time.deltaTime;
        }
        transform.position = pos;
    }

    void OnTriggerEnter(Collider other)
    {
        if (!isPlayer || GameDate.gameStatus != GameStatus.Gaming)
        {
            return;
        }
        Props props = other.GetComponent<Props>();
        Car car = other.GetComponent<Car>();
        if (props != null)
        {
            props.Initiate();
        }
        else if (car != null && invincible)
        {
            //无敌时撞飞
            car.rigidbody.useGravity = true;
            car.rigidbody.velocity = new Vector3(car.transform.position.x - transform.position.x, 10, 30);
            car.collider.isTrigger = false;
        }
        else if (car != null)
        {
            GameManger.GameOver();
        }
    }
}
