/*
 * Each frame, checks whether this sheep is close to a point just ahead of its head sheep. It turns
 * the EvadeTargetAct on the same object on inside that radius and off outside it. Initialize
 * caches the owner entity, the sibling EvadeTargetAct and the squared radius, and OnUpdate runs
 * the test.
 */
using UnityEngine;

public class SteeringEvadeLeader : InitializeAct, IExecuteAct
{
    public GameObject Leader;

    private SheepActorEntity _ownerSheepActorEntity;
    private bool _isPlanar;

    private Vector3 _leaderAhead;
    private float Leader_behind_dist;
    private Vector3 _dist;

    public float EvadeDistance;
    private float _sqrEvadeDistance;

    private EvadeTargetAct _evadeTargetActScript;

    public override void Initialize(IEntity entity)
    {
        _ownerSheepActorEntity = (SheepActorEntity)entity;
        // EvadeDistance is overwritten with 1 here, and only its squared copy is used later, so
        // changing the field after Initialize has no effect.
        EvadeDistance = 1f;
        _evadeTargetActScript = GetComponent<EvadeTargetAct>();

        _isPlanar = _ownerSheepActorEntity.IsPlanar;
        Leader_behind_dist = 1f;
        _sqrEvadeDistance = EvadeDistance * EvadeDistance;
    }

    public bool IsEnable { get; set; }
    public void OnUpdate()
    {
        // Without a head sheep, the evade act keeps whatever state it had.
        if(!IsEnable || _ownerSheepActorEntity.HeadSheepActorEntity == null) return;

        Leader = _ownerSheepActorEntity.HeadSheepActorEntity.gameObject;
        // A leader at (0,0,0) moving along +z gives the point (0,0,1); zero velocity normalizes to
        // zero, so the point is then the leader itself.
        _leaderAhead = Leader.transform.position + _ownerSheepActorEntity.HeadSheepActorEntity.Velocity.normalized * Leader_behind_dist;
        _dist = transform.position - _leaderAhead;

        if (_isPlanar)
        {
            _dist.y = 0;
        }

        // Comparing squared lengths avoids a square root; with radius 1, a sheep 0.9 away (0.81 <
        // 1) turns evasion on.
        if (_dist.sqrMagnitude < _sqrEvadeDistance)
        {
            _evadeTargetActScript.IsEnable = true;
            Debug.DrawLine(transform.position, Leader.transform.position);
        }
        else
        {
            _evadeTargetActScript.IsEnable = false;
        }
    }
}
