using UnityEngine;

/// <summary>
/// A behaviour step. Acts.AddAct sorts a step into a phase list for each of the interfaces below
/// that it implements.
/// </summary>
public interface IAct
{
}

/// <summary>
/// A step set up once with its entity.
/// </summary>
public interface IInitializeAct : IAct
{
    void Initialize(IEntity entity);
}

/// <summary>
/// A step run every frame while IsEnable is true.
/// </summary>
public interface IExecuteAct : IAct
{
    bool IsEnable { get; set; }

    void OnUpdate();
}

/// <summary>
/// A step run every physics step while IsEnable is true.
/// </summary>
public interface IFixedExecuteAct : IAct
{
    bool IsEnable { get; set; }

    void OnFixedUpdate();
}

/// <summary>
/// A step run after Update each frame while IsEnable is true.
/// </summary>
public interface ILateExecuteAct : IAct
{
    bool IsEnable { get; set; }

    void OnLateUpdate();
}

/// <summary>
/// A step torn down once with its entity.
/// </summary>
public interface IUnInitializeAct : IAct
{
    void UnInitialize();
}

/// <summary>
/// A per-frame step that acts only on frames its own filter lets through; it runs in the
/// update list like any other IExecuteAct.
/// </summary>
public interface ITriggerAct : IExecuteAct
{
}

/// <summary>
/// A steering behaviour: Force is the wanted change of velocity, scaled by Weight by the vehicle.
/// </summary>
public interface ISteering : IAct
{
    float Weight { get; set; }

    Vector3 Force();
}

// Named by `using Core;` in the acts and contexts; it holds nothing they call.
namespace Core
{
}
