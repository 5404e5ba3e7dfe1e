/*
 * Shows the OperationRender on any object that touches this one and hides it when contact ends,
 * for both collisions and triggers. The isRender checks skip calls that would not change anything.
 * The methods are virtual so subclasses can replace them.
 */
using UnityEngine;

public class ShowOtherRender : MonoBehaviour
{
    
    public virtual void OnCollisionEnter(Collision collision)
    {
        // Only the touched object itself is searched, not its parents or children.
        OperationRender comp = collision.gameObject.GetComponent<OperationRender>();
        if (comp != null)
        {
            if (!comp.isRender)
            {
                comp.ShowRender();
            }
        }
    }

    public virtual void OnCollisionExit(Collision collision)
    {
        OperationRender comp = collision.gameObject.GetComponent<OperationRender>();
        if (comp != null)
        {
            if (comp.isRender)
            {
                comp.HideRender();
            }
        }
    }

    public virtual void OnTriggerEnter(Collider otherCollider)
    {
        OperationRender comp = otherCollider.GetComponent<OperationRender>();
        if (comp != null)
        {
            if (!comp.isRender)
            {
                comp.ShowRender();
            }
        }
    }

    public virtual void OnTriggerExit(Collider otherCollider)
    {
        OperationRender comp = otherCollider.GetComponent<OperationRender>();
        if (comp != null)
        {
            if (comp.isRender)
            {
                comp.HideRender();
            }
        }
    }

}
