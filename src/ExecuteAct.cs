/*
 * Base for per-frame acts: an enable flag and an empty overridable OnUpdate.
 */
using UnityEngine;

public abstract class ExecuteAct : MonoBehaviour, IExecuteAct
{
  public bool IsEnable { get; set; }

  public virtual void OnUpdate()
  {
  }
}
