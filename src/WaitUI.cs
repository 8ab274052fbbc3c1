/*
 * Countdown panel that stores itself statically so Hide can deactivate it.
 */
using UnityEngine;

/// <summary>
/// 倒计时界面
/// </summary>
public class WaitUI : MonoBehaviour
{
    static WaitUI inter;

    void Awake()
    {
        inter = this;
    }

    public static void Hide()
    {
        inter.gameObject.SetActive(false);
    }
}
