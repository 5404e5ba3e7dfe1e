/*
 * Editor helper, run from the context menu, that gathers the GeneratorFreeSheep spawn points under
 * this object.
 */
using System.Collections.Generic;
using UnityEngine;

public class Generator : MonoBehaviour
{
    public List<GeneratorFreeSheep> GeneratorFreeSheepList = new List<GeneratorFreeSheep>();

    [ContextMenu("SetGeneratorChildName")]
    public void SetGeneratorChildName()
    {
        // The list is rebuilt from scratch, so running this twice gives no duplicates.
        GeneratorFreeSheepList.Clear();


        int childCount = transform.childCount;
        for (int i = 0; i < childCount; i++)
        {
            Transform child = transform.GetChild(i);
            Vector3   childPositions = child.position;
            child.position = new Vector3(childPositions.x, 0, childPositions.z);
            // The name uses truncated coordinates taken before flattening: a child at (3.7, 2.2,
            // -1.5) moves to y 0 but is named with 3, 2, -1.
            child.name     = "GeneratorFreeSheep_" + new Vector3((int)childPositions.x, (int)childPositions.y, (int)childPositions.z);
            var temp = child.GetComponent<GeneratorFreeSheep>();
            if (temp == null)
            {
                Debug.LogError(child.name + "is not add 'GeneratorFreeSheep'");
                // Such children are still moved and renamed but are left out of the list.
                continue;
            }
            GeneratorFreeSheepList.Add(child.GetComponent<GeneratorFreeSheep>());
        }
    }
}
