/*
 * Base for components that ShowOtherRender switches on and off, with isRender tracking their
 * state.
 */
using UnityEngine;

public abstract class OperationRender : MonoBehaviour
{
    public bool isRender;

    public abstract void ShowRender();

    public abstract void HideRender();
}
