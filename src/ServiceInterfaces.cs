using System.Collections.Generic;

/// <summary>
/// A service that GameKernel sets up once, in order, when it starts.
/// </summary>
public interface IInitializeable
{
    void Initialize();

    void UnInitialize();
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
/// Binds services and finds them again by type.
/// </summary>
public interface IServiceLocator
{
    void BindService<T>(T service) where T : class;

    T GetService<T>() where T : class;

    object GetService(System.Type type);

    IEnumerable<object> AllServices { get; }
}
