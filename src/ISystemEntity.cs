/// <summary>
/// 逻辑系统的接口: a logic system as an entity.
/// </summary>
public interface ISystemEntity : IEntity
{
}
