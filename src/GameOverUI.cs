/*
 * A game-over panel that stores itself in a static field and hides in Awake, so Show can activate
 * it later. Its Start runs on its first active frame and logs score, best score and gold, plus the
 * top five scores unless GameSetting.isGameCenter is set.
 */
using UnityEngine;

/// <summary>
/// 游戏结束界面
/// </summary>
public class GameOverUI : MonoBehaviour
{
    static GameOverUI inter;

    void Awake()
    {
        inter = this;
        gameObject.SetActive(false);
    }

    public static void Show()
    {
        inter.gameObject.SetActive(true);
    }

    /// <summary>
    /// 显示出来后的第一帧，分数已经存好了
    /// </summary>
    void Start()
    {
        string text = "Game over! Score: " + GameDate.gameScore + " Best: " + PlayerDate.bestScore + " Gold: " + PlayerDate.playerGold;
        if (!GameSetting.isGameCenter)
        {
            int[] scores = GameManger.GetTopScore();
            text += " Top five:";
            for (int i = 0; i < scores.Length; i++)
            {
                text += " " + scores[i];
            }
        }
        Debug.Log(text);
    }
}
