/*
 * Implements IInitializeAct with an Initialize that leaves the entity untouched.
 */
using Core;
using UnityEngine;

public class ReadPlayerConfigDataAct : IInitializeAct
{
    public void Initialize(IEntity entity)
    {
    }
}
