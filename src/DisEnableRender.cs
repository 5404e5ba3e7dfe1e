using UnityEngine;

/// <summary>
/// Turns this renderer and the parent Animation off while the object lies outside a widened
/// viewport window, and back on when it returns.
/// </summary>
public class DisEnableRender : MonoBehaviour
{
    public Renderer  MeshRenderer;
    public Animation Animation;

    private Transform camTransform;

    // bisibility parameter1
    public float minx = -0.7f;
    public float maxx = 1.7f;
    public  float miny = -4.8f;
    public float maxy = 1f;
    
    void Awake()
    {
        MeshRenderer = GetComponent<Renderer>();
        Animation = GetComponentInParent<Animation>();
        camTransform = Camera.main.transform;
    }

    /// <summary>
    /// In view means in front of the camera and inside viewport x minx..maxx and y miny..maxy. The
    /// margins past 0..1 switch the model on before it reaches the screen edge.
    /// </summary>
    public bool IsInView(Vector3 worldPos)
    {
        Vector2 pointPos = Camera.main.WorldToViewportPoint(worldPos);
        Vector3 dir = (worldPos - camTransform.position).normalized;
        // The dot test is needed because WorldToViewportPoint also maps points behind the camera
        // into viewport values.
        float   dot = Vector3.Dot(camTransform.forward, dir);
        
        // Visibility, parameter 2, if the value of y or x is too large, the model will be flashed before appearing on the screen
        if (dot > 0 && pointPos.x >= minx && pointPos.x <= maxx && pointPos.y >= miny && pointPos.y <= maxy)
        {
            return true;
        }

        return false;
    }

    void Update()
    {
        // Enabled flags are written only when they change.
        if (IsInView(transform.position))
        {
            if (!MeshRenderer.enabled)
            {
                MeshRenderer.enabled = true;
            }

            // Animation is null when no parent has one.
            if (Animation)
            {
                if (!Animation.enabled)
                {
                    Animation.enabled = true;
                }
            }
        }
        else
        {
            if (MeshRenderer.enabled)
            {
                MeshRenderer.enabled = false;
            }
            
            if (Animation)
            {
                if (Animation.enabled)
                {
                    Animation.enabled = false;
                }
            }
        }
    }
}
