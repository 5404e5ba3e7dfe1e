/*
 * Returns the average forward direction of the Radar's neighbours, skipping null entries and
 * itself, minus this object's forward; it returns zero with no neighbours.
 */
using UnityEngine;

public class SteeringForAlignment : Steering
{
    public override Vector3 Force()
    {
        Vector3 forward = new Vector3(0, 0, 0);
        int num = 0;

        foreach (GameObject neighbor in GetComponent<Radar>().Neighbors)
        {
            if ((neighbor != null) && (neighbor != gameObject))
            {
                forward += neighbor.transform.forward;
                num++;
            }
        }

        if (num > 0)
        {
            forward /= num;
            forward -= transform.forward;
        }

        return forward;
    }
}
