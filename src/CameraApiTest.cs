/*
 * Keeps a UI icon over a followed target every frame, mirroring it when the target is behind the
 * camera and holding it inside the screen. Start caches the icon's half size, builds a plane
 * through the camera facing its forward axis, and takes a quad mesh for the scene-view gizmo.
 * Update refreshes that plane from the current camera pose and uses it to choose whether the
 * screen offset is kept or negated.
 */
using UnityEngine;

public class CameraApiTest : MonoBehaviour
{
    public GameObject targetToFollow;
    public RectTransform testTargetIcon;

    float iconHalfWidth, iconHalfHeight;

    Plane camXyPlane;
    Mesh gizmosMesh;

    private void Start()
    {
        // The half sizes are the margin used in the final clamp, so the whole icon stays on screen
        // and not just its centre.
        iconHalfWidth = testTargetIcon.rect.width / 2;
        iconHalfHeight = testTargetIcon.rect.height / 2;

        // 获取摄像机XOY平面
        camXyPlane = new Plane(Camera.main.transform.forward, Camera.main.transform.position);
        Debug.Log("#CameraApiTest#CamXyPlane's normal: " + camXyPlane.normal);


        // 获取组件上绑定的网格
        GameObject tempObj = GameObject.CreatePrimitive(PrimitiveType.Quad);
        // Only the quad's mesh is kept for OnDrawGizmos; the created object is deactivated right
        // away so it does not show in the scene.
        gizmosMesh = tempObj.GetComponent<MeshFilter>().mesh;
        tempObj.SetActive(false);
    }

    /// <summary>
    /// 场景视口中绘制Gizmos时调用
    /// </summary>
    private void OnDrawGizmos()
    {
        // Draws a 20 by 20 wire quad at the camera's pose to show where the camera plane lies.
        Gizmos.DrawWireMesh(gizmosMesh,
            Camera.main.transform.position, Camera.main.transform.rotation, new Vector3(20, 20, 1));
    }

    private void Update()
    {
        UpdateTargetIconPos();
    }

    private void UpdateTargetIconPos()
    {
        Vector3 pos = Camera.main.WorldToScreenPoint(targetToFollow.transform.position);

        Debug.Log("#CameraApiTest#Target's Screen Point: " + pos);

        // 根据是否在XOY平面前，判断是否用反向的值
        camXyPlane.SetNormalAndPosition(Camera.main.transform.forward, Camera.main.transform.position);
        // GetSide is true when the target lies on the side the normal points to, which is in front
        // of the camera.
        if (camXyPlane.GetSide(targetToFollow.transform.position))
        {
            Debug.Log("#CameraApiTest#Target at the CamXyPlane's front.");
            // Subtracting half the screen turns screen pixels into an offset from the centre, e.g.
            // on 1920x1080 a point (1200, 300) gives (240, -240).
            testTargetIcon.anchoredPosition = new Vector2(pos.x - Screen.width / 2f, pos.y - Screen.height / 2f);
        }
        else
        {
            Debug.Log("#CameraApiTest#Target at the CamXyPlane's back.");
            // For a target behind the camera the offset is negated, so the icon points to the side
            // the target is actually on.
            testTargetIcon.anchoredPosition = new Vector2(-(pos.x - Screen.width / 2f), -(pos.y - Screen.height / 2f));
        }

        // On a 1920-wide screen with a 100-wide icon, x is held within -910..910.
        testTargetIcon.anchoredPosition = new Vector2(Mathf.Clamp(testTargetIcon.anchoredPosition.x,
            -Screen.width / 2f + iconHalfWidth, Screen.width / 2f - iconHalfWidth),
            Mathf.Clamp(testTargetIcon.anchoredPosition.y,
            -Screen.height / 2f + iconHalfHeight, Screen.height / 2f - iconHalfHeight));
    }
}
