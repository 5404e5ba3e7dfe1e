using UnityEngine;

public class CameraMovement : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // Orbits the world origin about the vertical axis at 75 degrees per second, independent of
        // frame rate.
        transform.RotateAround(Vector3.zero, Vector3.up, 75f * Time.deltaTime);
    }
}
