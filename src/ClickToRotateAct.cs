/*
 * While the left mouse button is held, this turns the cursor into a point at the player's height
 * and steers the NavMeshAgent toward it. Initialize must run first, because it caches the owner's
 * transform and the agent and enables the act. On each enabled frame, OnUpdate refreshes the
 * stored offset and then sets the destination to the current position plus that offset.
 */
using Core;
using UnityEngine;
using UnityEngine.AI;

public class ClickToRotateAct : MonoBehaviour, IInitializeAct, IExecuteAct
{
    public GameObject target;
    private SheepActorEntity _ownerEntity;
    public Vector3 DesiredVelocity;
    private bool isEnable;
    public bool IsEnable
    {
        get { return isEnable; }
        set { isEnable = value; }
    }
    public Vector3 MouseDownPos = Vector3.zero;
    public float MaxSpeed;
    public Transform PlayerTr;
    public NavMeshAgent OwnerAgent;

    public void Initialize(IEntity entity)
    {
        _ownerEntity = (SheepActorEntity)entity;
        PlayerTr = _ownerEntity.gameObject.transform;
        isEnable = true;
        DesiredVelocity = Vector3.zero;
        MaxSpeed = _ownerEntity.MaxSpeed;
        OwnerAgent = GetComponent<NavMeshAgent>();
    }


    public void OnUpdate() 
    {
        if (!isEnable) return;
        OnClickToRotate();
        // The offset is added to the current position on every frame, so after the button is
        // released the agent keeps heading the same way, with a destination that moves along with
        // it.
        OwnerAgent.SetDestination(DesiredVelocity + transform.position);
    }
    //鼠标旋转方向，更新自己的DesiredVelocity
    private void OnClickToRotate()
    {
        if (Input.GetMouseButton(0))
        {
            var currentPos = Input.mousePosition;
            if (currentPos != MouseDownPos)
            {
                MouseDownPos = currentPos;
                var planePoint = Camera.main.WorldToScreenPoint(PlayerTr.position);
                // ScreenToWorldPoint reads z as the distance from the camera, so taking the
                // player's screen depth puts the cursor point at the player's depth.
                MouseDownPos.z = planePoint.z;
                var worldPos = Camera.main.ScreenToWorldPoint(MouseDownPos);
                // Replacing y with the player's height keeps the offset horizontal: a player at
                // (0,0,0) and a cursor point of (3,2,4) give an offset of (3,0,4).
                var derection = new Vector3(worldPos.x, PlayerTr.position.y, worldPos.z);
                DesiredVelocity = derection - PlayerTr.position;
            }            
        }
    }
}
