/// <summary>
/// 对象池里物体的类型
/// </summary>
public enum ObjectType
{
    /// <summary>
    /// ObjectPool.AddObject and HideObject take one of these to pick a group.
    /// </summary>
    Props,
    Road,
    Car
}
