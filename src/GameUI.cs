/*
 * An in-game panel, hidden in Awake until Show activates it, that each frame sets the speedometer
 * to the player's speed as a fraction of top speed and turns nitro on when Fire1 is pressed.
 */
using UnityEngine;

/// <summary>
/// 游戏中界面
/// </summary>
public class GameUI : MonoBehaviour
{
    static GameUI inter;

    /// <summary>
    /// 速度表
    /// </summary>
    public Dashboard dashboard;

    void Awake()
    {
        inter = this;
        gameObject.SetActive(false);
    }

    public static void Show()
    {
        inter.gameObject.SetActive(true);
    }

    void Update()
    {
        dashboard.value = GameManger.getCurCar.speed / GameSetting.car_maxMoveSpeed;
        if (Input.GetButtonDown("Fire1"))
        {
            GameManger.getCurCar.UseN2O(true);
        }
    }
}
