/*
 * Role render toggle that hides its Renderer at Start and switches it with ShowRender and
 * HideRender, keeping isRender in step.
 */
using UnityEngine;

public class OperationRoleRender: OperationRender
{
    public Renderer  Render;
    public Animation Animation;

    private void Start()
    {
        HideRender();
    }

    public override void ShowRender()
    {
        isRender     = true;
        Render.enabled = true;
    }

    public override void HideRender()
    {
        isRender     = false;
        Render.enabled = false;
    }

    
    /// <summary>
    /// Context menu action that fills Render and Animation from this object or its children.
    /// </summary>
    [ContextMenu("GetComponent")]
    public void GetComponent()
    {
        Render   = GetComponentInChildren<Renderer>();
        Animation = GetComponentInChildren<Animation>();
        
    }
}
