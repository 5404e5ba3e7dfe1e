using UnityEngine;

/// <summary>
/// 同化行为.
/// </summary>
public class AssimilationAct : BaseCollisionAct,IInitializeAct
{
    /// <summary>
    /// 是否可以触发.
    /// </summary>
    /// <value><c>true</c> if this instance can trigger; otherwise, <c>false</c>.</value>
    public bool CanTrigger = false;

}
