/*
 * Holds a list of path points built from this object's children, reachable through the static
 * Instance set in Awake.
 */
using System.Collections.Generic;
using UnityEngine;

public class PointPath : MonoBehaviour
{
    public static PointPath Instance = null;

    public List<Transform> PointList = new List<Transform>();

    void Awake()
    {
        // The last PointPath to wake replaces any earlier instance.
        Instance = this;
    }

    [ContextMenu("SetPointChildName")]
    public void SetGeneratorChildName()
    {
        PointList.Clear();


        int childCount = transform.childCount;
        for (int i = 0; i < childCount; i++)
        {
            Transform child = transform.GetChild(i);
            Vector3   childPositions = child.position;
            child.position = new Vector3(childPositions.x, 0, childPositions.z);
            child.name     = "Point_" + new Vector3((int)childPositions.x, (int)childPositions.y, (int)childPositions.z);


            PointList.Add(child);
        }
    }
}
