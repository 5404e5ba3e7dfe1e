using UnityEngine;

public static class UnityHelper
{
    /// <summary>
    /// The first descendant of goParent named childName: a direct child first (a path with '/'
    /// also works there), then depth first through each child's subtree. Null if none.
    /// </summary>
    public static Transform FindTheChildNode(GameObject goParent, string childName)
    {
        Transform found = goParent.transform.Find(childName);
        if (found != null)
        {
            return found;
        }

        foreach (Transform child in goParent.transform)
        {
            found = FindTheChildNode(child.gameObject, childName);
            if (found != null)
            {
                return found;
            }
        }
        return null;
    }
}
