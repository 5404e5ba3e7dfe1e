/// <summary>
/// 实体的接口: the life cycle shared by actor entities and logic systems. Each is driven by its
/// owner (a Context or a state) rather than by Unity's own messages.
/// </summary>
public interface IEntity
{
    void UnInitialize();

    void OnUpdate();

    void OnFixedUpdate();

    void OnLateUpdate();
}
