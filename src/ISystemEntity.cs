/// <summary>
/// 逻辑系统的接口: an entity that runs only while IsEnable is set.
/// </summary>
public interface ISystemEntity : IEntity
{
    bool IsEnable { get; set; }
}
