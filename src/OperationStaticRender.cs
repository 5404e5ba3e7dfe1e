/*
 * Static render toggle that hides its Renderer each time the component is enabled, with ShowRender
 * and HideRender keeping isRender in step.
 */
using UnityEngine;

public class OperationStaticRender : OperationRender
{
    public Renderer Render;

    private void OnEnable()
    {
       HideRender();
    }

    public override void HideRender()
    {
        isRender     = false;
        Render.enabled = false;
    }

    public override void ShowRender()
    {
        isRender     = true;
        Render.enabled = true;
    }

    /// <summary>
    /// Context menu action that fills Render from this object or its children.
    /// </summary>
    [ContextMenu("GetComponent")]
    public void GetComponent()
    {
        Render = GetComponentInChildren<Renderer>();
    }
}
