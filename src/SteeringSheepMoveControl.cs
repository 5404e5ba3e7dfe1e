/*
 * Moves a player-controlled sheep toward where the mouse is held down. While the left button is
 * held, OnUpdate samples the pointer and stores it with the sheep's screen depth. It then turns
 * the transform toward that point at up to 100 degrees per second. Force turns the same stored
 * point into a seek force at maximum speed, and Initialize enables both the per-frame act and its
 * steering.
 */
using UnityEngine;

public class SteeringSheepMoveControl : Steering, IExecuteAct
{
    public bool IsPlanar;

    private Vector3 desiredVelocity;
    private AiSheepActorEntity _vehicle;
    private float _maxSpeed;
    public Transform PlayerTr;

    Vector3 _mouseDownPos = Vector3.zero;
    Quaternion _newRotation = Quaternion.identity;
    bool _canRotate;

    public bool IsEnable { get; set; }

    public override void Initialize(IEntity entity)
    {
        base.Initialize(entity);
        _vehicle = (AiSheepActorEntity)entity;
        _maxSpeed = _vehicle.MaxSpeed;
        IsPlanar = _vehicle.IsPlanar;
        // PlayerTr is always reset to this object's own transform, replacing any value set in the
        // Inspector.
        PlayerTr = transform;
        IsEnable = true;
        IsEnabledSteer = true;
    }

    public override Vector3 Force()
    {
        Vector3 wantToGo = Vector3.zero;

        // Uses the last pointer position stored by OnClickToRotate; before any press there is none
        // and the sheep is not steered.
        if (_mouseDownPos == Vector3.zero)
        {
            return Vector3.zero;
        }
        // The stored z is the sheep's camera depth at the last sample, so the pointer is projected
        // back to the depth the sheep had then.
        wantToGo = Camera.main.ScreenToWorldPoint(_mouseDownPos) - transform.position;

        if (IsPlanar)
        {
            wantToGo.y = 0;
        }
        desiredVelocity = wantToGo.normalized * _maxSpeed;
        return desiredVelocity - _vehicle.Velocity;
    }

    public void OnUpdate()
    {
        OnClickToRotate();

        if (PlayerTr != null && _canRotate)
        {
            if (PlayerTr.rotation != _newRotation)
            {
                // Turns at most 100 degrees per second, so at 50 fps each frame turns up to 2
                // degrees; once the rotations match, the else branch clears _canRotate.
                PlayerTr.rotation = Quaternion.RotateTowards(PlayerTr.rotation, _newRotation, 100f * Time.deltaTime);
            }
            else
            {
                _canRotate = false;
            }
        }
    }

    void OnClickToRotate()
    {
        if (Input.GetMouseButton(0))
        {
            Vector3 tempMousePos = Input.mousePosition;
            // The stored value carries the sheep's depth in z while Input.mousePosition has z of
            // 0, so this test is normally true on every frame the button is held.
            if (tempMousePos != _mouseDownPos)
            {
                _mouseDownPos = tempMousePos;
                Vector3 cameraVec = Camera.main.WorldToScreenPoint(PlayerTr.position);
                _mouseDownPos.z = cameraVec.z;

                Vector3 mouseVec = Camera.main.ScreenToWorldPoint(_mouseDownPos);
                // The target keeps the sheep's own height, so the turn happens only around the
                // vertical axis.
                Vector3 ctrlPosVec = new Vector3(mouseVec.x, PlayerTr.position.y, mouseVec.z);
                Vector3 targetVec = ctrlPosVec - PlayerTr.position;
                _newRotation = Quaternion.LookRotation(targetVec);

                _canRotate = true;
            }
        }
    }
}
