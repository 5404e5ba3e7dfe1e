/*
 * Component whose UnInitialize does nothing; since it is not virtual, subclasses cannot override
 * it.
 */
using UnityEngine;

public class UnInitializeAct : MonoBehaviour, IUnInitializeAct
{
    public void UnInitialize()
    {

    }
}
