/*
 * Base for late-update acts: an enable flag and an empty overridable OnLateUpdate.
 */
using UnityEngine;

public class LateExecuteAct : MonoBehaviour, ILateExecuteAct
{
    public bool IsEnable { get; set; }

    public virtual void OnLateUpdate()
    {

    }
}
