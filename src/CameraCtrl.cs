/*
 * Camera rig singleton that follows an anchor on the ground plane, grows its uniform scale with
 * flock size and shakes the camera on request. A "CameraCtrl_ZoomOnFlock" message carrying a
 * member count sets a target scale, and Update eases localScale toward it over zoomOutTime.
 * LateUpdate copies the anchor's x and z while keeping the rig's own height.
 */
using EZCameraShake;
using UnityEngine;
using Timers;

public class CameraCtrl : MonoSingleton<CameraCtrl>
{
    public Transform Anchor { get; set; }

    public int intervalFlockMember = 10;
    public float scaleMemberRatio = 0.02f;
    public float zoomOutTime = 0.5f;

    private bool _executingZoomOut;
    private int _currentFlockMember;

    private float _targetScale;
    /// <summary>
    /// Holds the latest requested scale, not the scale on screen; it is updated as soon as a zoom
    /// message arrives.
    /// </summary>
    private float _currentScale;
    private float _lerpElapsedTime;

    public Camera MainCamera
    {
        get
        {
            if (_mainCamera == null)
            {
                _mainCamera = Camera.main;
            }

            return _mainCamera;
        }
    }

    private Camera _mainCamera;

    [Header("相机震动配置项")]
    public float shakeMagnitude;

    public float shakeRoughness;

    public float fadeInTime;

    public float fadeOutTime;

    private XrayCamera xRayEffectControl;

    private void Start()
    {
        RegisterEvents();
        _currentScale = transform.localScale.y;
    }

    private void RegisterEvents()
    {
        MessageDispatcher.AddListener("CameraCtrl_ZoomOnFlock", ZoomOnFlockEvent);
    }

    private void UnRegisterEvents()
    {
        MessageDispatcher.RemoveListener("CameraCtrl_ZoomOnFlock", ZoomOnFlockEvent);
    }

    private void ZoomOnFlockEvent(IMessage message)
    {
        _currentFlockMember = (int) message.Data;
        // The scale steps by the ratio once per full interval of members: 25 members with interval
        // 10 and ratio 0.02 give floor(2.5) = 2, so 1.04.
        _targetScale = 1f + scaleMemberRatio * Mathf.FloorToInt(_currentFlockMember / (float) intervalFlockMember);
        if (!Mathf.Approximately(_targetScale, _currentScale))
        {
            _currentScale = _targetScale;
            _executingZoomOut = true;
        }
    }

    private void ZoomOutLerp()
    {
        if (!_executingZoomOut)
        {
            return;
        }

        if (_lerpElapsedTime < zoomOutTime)
        {
            _lerpElapsedTime += Time.deltaTime;
            // Each frame lerps from the current scale rather than a fixed start, so the rig closes
            // in faster than linearly. A message that arrives mid-ease keeps the elapsed time, and
            // a zoomOutTime of 0 snaps to the target at once.
            transform.localScale = Vector3.Lerp(transform.localScale, Vector3.one * _targetScale,
                _lerpElapsedTime / zoomOutTime);
        }
        else
        {
            transform.localScale = Vector3.one * _targetScale;
            _lerpElapsedTime = 0f;
            _executingZoomOut = false;
        }
    }

    private void Update()
    {
        ZoomOutLerp();
    }

    private void LateUpdate()
    {
        if (Anchor != null)
            transform.position = new Vector3(Anchor.position.x, transform.position.y, Anchor.position.z);
    }

    public void SetPlayerAnchor(Transform anchor)
    {
        Anchor = anchor;
        if (xRayEffectControl == null)
            xRayEffectControl = MainCamera.gameObject.AddComponent<XrayCamera>();
        xRayEffectControl.target = Anchor;
    }

    public void ResetCameraZoom()
    {
        _lerpElapsedTime = 0f;
        // An ease still in progress keeps running but now settles at 1.
        _targetScale = _currentScale = 1f;
        transform.localScale = Vector3.one * _targetScale;
    }

    public void ShakeCamera()
    {
        CameraShaker.Instance.ShakeOnce(shakeMagnitude, shakeRoughness, fadeInTime, fadeOutTime);
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        UnRegisterEvents();
    }
}
