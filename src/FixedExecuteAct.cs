/*
 * Base for physics-step acts: an enable flag and an empty overridable OnFixedUpdate.
 */
using UnityEngine;

public class FixedExecuteAct : MonoBehaviour, IFixedExecuteAct
{
  public bool IsEnable { get; set; }

  public virtual void OnFixedUpdate()
  {
  }
}
