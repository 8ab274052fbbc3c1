/// <summary>
/// 道具类型
/// </summary>
public enum PropsType
{
    /// <summary>
    /// The names match the prefabs loaded from Resources under Props/.
    /// </summary>
    Gold,
    N2O,
    Invincible,
    Magnet
}
