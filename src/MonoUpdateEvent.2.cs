/*
 * A singleton MonoBehaviour that forwards Unity's Update, LateUpdate and FixedUpdate callbacks to
 * three UnityEvents, so non-MonoBehaviour code can subscribe to frame ticks.
 */
using UnityEngine;

/// <summary>
/// 继续Mono的Update事件
/// </summary>
public class MonoUpdateEvent : MonoSingleton<MonoUpdateEvent>
{
    public UpdateEvent UpdateEvent;

    public LateUpdateEvent LateUpdateEvent;

    public FixedUpdateEvent FixedUpdateEvent;

    public override void OnSingletonInit()
    {
        base.OnSingletonInit();

        // New event objects are assigned here, replacing any set earlier along with their
        // listeners; until this runs, the null checks below skip invocation.
        UpdateEvent = new UpdateEvent();

        LateUpdateEvent = new LateUpdateEvent();

        FixedUpdateEvent = new FixedUpdateEvent();
    }

    private void Update()
    {
        if (UpdateEvent != null)
        {
            UpdateEvent.Invoke();
        }
    }

    private void LateUpdate()
    {
        if (LateUpdateEvent != null)
        {
            LateUpdateEvent.Invoke();
        }
    }

    private void FixedUpdate()
    {
        if (FixedUpdateEvent != null)
        {
            FixedUpdateEvent.Invoke();
        }
    }
}
