/*
 * Logic system entity with no behaviour of its own: every override, from state setup through the
 * three update hooks to UnInitialize, only forwards to the base class.
 */
using UnityEngine;

public class BrawlModeSystem : LogicSystemEntity
{
    public override void AddSystemStates()
    {
        base.AddSystemStates();
    }

    public override void Initialize(IEntity entity = null)
    {
        base.Initialize(entity);
    }


    public override void OnFixedUpdate()
    {
        base.OnFixedUpdate();
    }

    public override void OnUpdate()
    {
        base.OnUpdate();
    }

    public override void OnLateUpdate()
    {
        base.OnLateUpdate();
    }

    public override void UnInitialize()
    {
        base.UnInitialize();
    }
}
