/*
 * Generic act whose OnUpdate runs TriggerExecute when Filter passes; it neither checks IsEnable
 * nor uses the returned result.
 */
using UnityEngine;

public abstract class TriggerAct<TEntity> : ITriggerAct where TEntity : class, IEntity, new()
{
    protected abstract bool Filter();
    protected abstract bool TriggerExecute();

    public bool IsEnable { get; set; }

    public void OnUpdate()
    {
        if (Filter())
        {
            TriggerExecute();
        }
    }
}
