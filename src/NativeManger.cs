/*
 * Game service helper for the Google Play leaderboard. It is exposed as a lazily created singleton
 * component that persists across scenes. Init connects to Google Play, and ShowLeaderBoard and
 * ReportScore use the Android leaderboard id. All three do nothing unless GameSetting.isGameCenter
 * is true.
 */
using UnityEngine;


public class NativeManger:MonoBehaviour
{
    public const string goods_10000Gold = "FeedItHD_10000Gold";
    public const string goods_20000Gold = "FeedItHD_20000Gold";
    public const string goods_40000Gold = "FeedItHD_40000Gold";
    public const string goods_80000Gold = "FeedItHD_80000Gold";

    static string iosLeaderBoardId = "YOUR_IOS_LEADERBOARD_ID";
    static string androidLeaderBoardId = "YOUR_ANDROID_LEADERBOARD_ID";

    static NativeManger _inter;
    public static NativeManger inter
    {
        get
        {
            // The first access creates the host GameObject and its component. DontDestroyOnLoad
            // keeps it alive through later scene loads, such as "Start".
            if (_inter == null)
            {
                GameObject obj = new GameObject();
                obj.name = "IOSNativeManger";
                obj.AddComponent<NativeManger>();
                DontDestroyOnLoad(obj);
                _inter = obj.GetComponent<NativeManger>();
            }
            return _inter;
        }
    }


    public void Init()
    {
        if (GameSetting.isGameCenter)
        {
            GooglePlayConnection.instance.connect();
        }
    }

    /// <summary>
    /// 显示游戏排行
    /// </summary>
    public static void ShowLeaderBoard()
    {
        if (GameSetting.isGameCenter) GooglePlayManager.instance.showLeaderBoardById(androidLeaderBoardId);
    }

    /// <summary>
    /// 发送分数到排行
    /// </summary>
    public static void ReportScore(int hiScore)
    {
        // The submitted score goes to the same id that ShowLeaderBoard displays.
        if (GameSetting.isGameCenter) GooglePlayManager.instance.submitScoreById(androidLeaderBoardId, hiScore);
    }

    public static void buyItem(string productId)
    {

    }
}
