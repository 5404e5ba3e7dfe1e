/*
 * Each frame restores the materials swapped out on the previous frame, then casts a ray toward the
 * target and gives every non-target renderer it hits the transparent material. Originals are
 * queued in the same order their renderers enter the list, so restoring in list order dequeues
 * each renderer's own material.
 */
using System.Collections.Generic;
using UnityEngine;

public class XrayCamera : MonoBehaviour
{
    public Transform target;
    private Material transparentMat;
    public float noRayRange = 5f;
    public float rayLength = 95f;
    public float distanceMagnitude = 100f;
    List<Renderer> listLastRend = new List<Renderer>();

    /// <summary>
    /// Must stay in step with listLastRend: one enqueue per listed renderer.
    /// </summary>
    Queue<Material> storedMaterials = new Queue<Material>();
    // Use this for initialization
    void Start()
    {
        transparentMat = GameKernel.GetResourceMgr().LoadNormalObjSync<Material>("Materials/Transparent");
    }

    // Update is called once per frame
    void Update()
    {
        for (int i = 0; i < listLastRend.Count; i++)
        {
            TransparencySet(false, listLastRend[i],1);
        }
        listLastRend.Clear();

        var pos = target.position - (target.position - transform.position).normalized * distanceMagnitude;
        // The start sits distanceMagnitude (100) back from the target, so a 95-unit ray stops 5
        // units short of it.
        var ray = Physics.RaycastAll(pos, (target.position - pos).normalized, rayLength);

        foreach (var hit in ray)
        {
            if (hit.transform == target.transform)
                continue;

            var rend = hit.collider.GetComponent<Renderer>();
            if (rend)
            {
                listLastRend.Add(rend);

                TransparencySet(true, rend, 0.5f);

            }
        }
    }

    void TransparencySet(bool isTransparent, Renderer renderer, float a)

    {
        if (isTransparent)

        {
            // Queued before swapping so restoring can return this original.
            storedMaterials.Enqueue(renderer.material);           
            renderer.material = transparentMat;

        }

        else

        {
            // A renderer destroyed since last frame still gives up its stored material.
            Material material = storedMaterials.Dequeue();
            if (renderer)
            {
                renderer.material = material;
            }
        }
    }
}
