using UnityEngine;

public class GameSetting {

    /// <summary>
    /// 最大偏移量
    /// </summary>
    public static float maxShiftDir = 12.5f;

    /// <summary>
    /// 最大速度
    /// </summary>
    public static float car_maxMoveSpeed = 120f;

    /// <summary>
    /// 最大加速度
    /// </summary>
    public static float car_maxAccel = 40;

    /// <summary>
    /// 最大偏移量
    /// </summary>
    public static float car_maxShiftSpeed = 50;

    /// <summary>
    /// 最大氮气量
    /// </summary>
    public static float car_maxN2O = 300;

    /// <summary>
    /// AI防碰撞检测
    /// </summary>
    public static bool aiShiftOff = false;

    /// <summary>
    /// 无敌时间
    /// </summary>
    public static float invincibleTime = 10;

    /// <summary>
    /// 磁铁时间
    /// </summary>
    public static float MagnetTime = 10;

    /// <summary>
    /// GameCenter
    /// </summary>
    public static bool isGameCenter = false;

}
