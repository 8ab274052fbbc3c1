/// <summary>
/// 游戏状态
/// </summary>
public enum GameStatus
{
    /// <summary>
    /// GameDate.Init puts each new round back in WaitStart.
    /// </summary>
    WaitStart,
    Countdown,
    Gaming,
    GameOver
}
