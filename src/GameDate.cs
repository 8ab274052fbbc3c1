/// <summary>
/// 一局游戏的数据
/// </summary>
public class GameDate
{
    public static GameStatus gameStatus;

    /// <summary>
    /// 倒计时
    /// </summary>
    public static int countdown;

    /// <summary>
    /// 速度倍数（氮气加速）
    /// </summary>
    public static float speedMultiple = 1;

    /// <summary>
    /// 分数
    /// </summary>
    public static int gameScore;

    /// <summary>
    /// 开始一局
    /// </summary>
    public static void Init()
    {
        // Every field is static and outlives a round, so each is reset here.
        gameStatus = GameStatus.WaitStart;
        countdown = 3;
        speedMultiple = 1;
        gameScore = 0;
    }
}
