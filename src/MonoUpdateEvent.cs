using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Update
/// </summary>
public class UpdateEvent : UnityEvent
{

}

/// <summary>
/// LateUpdate
/// </summary>
public class LateUpdateEvent : UnityEvent
{

}

/// <summary>
/// FixedUpdate
/// </summary>
public class FixedUpdateEvent : UnityEvent
{

}
