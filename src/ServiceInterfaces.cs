/// <summary>
/// A service that GameKernel sets up once, in order, when it starts.
/// </summary>
public interface IInitializeable
{
    void Initialize();
}

/// <summary>
/// A service that GameKernel updates every frame.
/// </summary>
public interface IUpdateable
{
    void Update();
}

/// <summary>
/// A service that GameKernel updates every frame after Update.
/// </summary>
public interface ILateUpdateable
{
    void LateUpdate();
}

/// <summary>
/// A service that GameKernel updates every physics step.
/// </summary>
public interface IFixedUpdateable
{
    void FixedUpdate();
}

/// <summary>
/// Binds services.
/// </summary>
public interface IServiceLocator
{
    void BindService<T>(T service) where T : class;
}
