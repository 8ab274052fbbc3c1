/*
 * Holds the traffic cars and picks one at random; an empty list makes GetRandomEnemyCar throw.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 路上的车子
/// </summary>
public class CarContainer : MonoBehaviour
{
    public List<Car> enemyCars = new List<Car>();

    /// <summary>
    /// 随机获取一辆路上的车子
    /// </summary>
    public Car GetRandomEnemyCar()
    {
        return enemyCars[Random.Range(0, enemyCars.Count)];
    }
}
