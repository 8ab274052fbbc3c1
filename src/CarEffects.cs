using UnityEngine;

/// <summary>
/// 车子的道具特效
/// </summary>
public class CarEffects : MonoBehaviour
{
    /// <summary>
    /// 无敌特效
    /// </summary>
    public GameObject invincibleObj;

    /// <summary>
    /// 磁铁特效
    /// </summary>
    public GameObject magnetObj;

    Car car;

    void Awake()
    {
        car = GetComponent<Car>();
    }

    void Update()
    {
        invincibleObj.SetActive(car.invincible);
        magnetObj.SetActive(Props.isMagnet);
    }
}
