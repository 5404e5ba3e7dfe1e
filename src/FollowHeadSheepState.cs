/*
 * Keeps a flock sheep trailing its head sheep. For 2 seconds after Enter the sheep faces the
 * head's target object and moves at whatever speed it last had. After that it eases toward the
 * head's heading and sets its speed from where it stands relative to the head. The angle used is
 * between the head-to-sheep offset and the head's forward, so small angles mean the sheep is ahead
 * of the head and angles near 180 mean it is behind.
 */
using StateMachine;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;

public class FollowHeadSheepState : EntityState
{
    /// <summary>
    /// 要移动到的位置
    /// </summary>
    private Vector3 _movePoint = Vector3.zero;
    /// <summary>
    /// 移动距离
    /// </summary>
    private int _distance = 3;
    /// <summary>
    /// 移动速度
    /// </summary>
    private float _moveSpeed = 4.5f;

    private float _rotateSpeed = 8f;

    private Animation _animation;

    private SphereCollider _sphereCollider;

    private AssimilationAct _assimilationAct;

    private NavMeshAgent _navMeshAgent;

    private SheepActorEntity _sheepActorEntity;

    private Quaternion _newQuaternion;
    private bool _isLookAt = true;

    /// <summary>
    /// 当前角度
    /// </summary>
    private float _curAngle;

    /// <summary>
    /// 角度
    /// </summary>
    private float _angle = 135f;
    private float _doTweeningTime = 2f;
    private bool _isDoTweening;

    bool isLookAt = true;
    bool isAA = true;
    private float timeee;
    private float times = 0.5f;
    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="entity"></param>
    public override void Initialize(IEntity entity)
    {
        base.Initialize(entity);
        _sheepActorEntity = (SheepActorEntity)entity;
        _navMeshAgent = GetAct<NavMeshAgent>(_sheepActorEntity.gameObject);
        _assimilationAct = GetAct<AssimilationAct>(_sheepActorEntity.gameObject);
        _sphereCollider = GetAct<SphereCollider>(_sheepActorEntity.gameObject);
        _animation = _sheepActorEntity.gameObject.GetComponentInChildren<Animation>();
    }


    /// <summary>
    /// 进入状态
    /// </summary>
    public override void Enter()
    {
        base.Enter();
        _navMeshAgent.enabled = true;
        _sphereCollider.enabled = true;
        _assimilationAct.Initialize(_sheepActorEntity);
        _animation.Play("run");
        isLookAt = true;

        // At 150 degrees or more the sheep is already behind the head, so it takes the head's
        // heading directly; otherwise it turns to face the head's target.
        _curAngle = Vector3.Angle(_sheepActorEntity.transform.position - _sheepActorEntity.HeadSheepActorEntity.transform.position, _sheepActorEntity.HeadSheepActorEntity.transform.forward);

        if (_curAngle < 150f)
        {
            _sheepActorEntity.transform.LookAt(_sheepActorEntity.HeadSheepActorEntity.TargetGo.transform.position);
        }
        else
        {
            _sheepActorEntity.transform.rotation = _sheepActorEntity.HeadSheepActorEntity.LookQuaternion;
        }
        // Ends the look-at phase after 2 seconds; isLookAt is set back to true on every Enter.
        MonoSingleton<Timers.TimersManager>.Instance.SetTimer(this, 2f, () =>
        {
            SetValue();
        });
    }
    private void SetValue()
    {
        isLookAt = false;
    }
    /// <summary>
    /// 帧循环
    /// </summary>
    public override void OnUpdate()
    {
        base.OnUpdate();
        _curAngle = Vector3.Angle(_sheepActorEntity.transform.position - _sheepActorEntity.HeadSheepActorEntity.transform.position, _sheepActorEntity.HeadSheepActorEntity.transform.forward);
        if (isLookAt)
        {
            _sheepActorEntity.transform.LookAt(_sheepActorEntity.HeadSheepActorEntity.TargetGo.transform.position);
        }
        else
        {
            _newQuaternion = _sheepActorEntity.HeadSheepActorEntity.LookQuaternion;
            // Once the sheep faces the head's heading, positive speed moves it the same way as the
            // head and negative speed moves it back.
            _sheepActorEntity.transform.rotation = Quaternion.Slerp(_sheepActorEntity.transform.rotation, _newQuaternion, _rotateSpeed * Time.deltaTime);

            // Between 90 and 150 degrees the speed stays 0. Below 90 the sheep backs off at 7 when
            // it is over 5 units from the target, else at 4. At 150 or more it runs forward at 7
            // when it is over 15 units away, else at 5. For example, an angle of 60 at 8 units
            // gives -7.
            if (_curAngle < 150f)
            {
                _moveSpeed = 0;
                if (_curAngle < 90f)
                {
                    if (Vector3.Distance(_sheepActorEntity.HeadSheepActorEntity.TargetGo.transform.position, _sheepActorEntity.transform.position) > 5f)
                    {
                        _moveSpeed = -7f;
                    }
                    else
                    {
                        _moveSpeed = -4f;
                    }
                }
            }
            else
            {
                if (Vector3.Distance(_sheepActorEntity.HeadSheepActorEntity.TargetGo.transform.position, _sheepActorEntity.transform.position) > 15f)
                {
                    _moveSpeed = 7f;
                }
                else
                {
                    _moveSpeed = 5f;
                }
            }
        }
        _sheepActorEntity.transform.Translate(Vector3.forward * Time.deltaTime * _moveSpeed);
    }
    /// <summary>
    /// 移动
    /// </summary>
    public void OnMove()
    {
        // Applies one slerp step toward the head's heading, the same step OnUpdate takes outside
        // the look-at phase.
        _newQuaternion = _sheepActorEntity.HeadSheepActorEntity.LookQuaternion;
        _sheepActorEntity.transform.rotation = Quaternion.Slerp(_sheepActorEntity.transform.rotation, _newQuaternion, _rotateSpeed * Time.deltaTime);
    }

    /// <summary>
    /// 退出状态
    /// </summary>
    public override void Exit()
    {
        base.Exit();
        _navMeshAgent.enabled = false;
        _sphereCollider.enabled = false;
        _assimilationAct.UnInitialize();
    }
}
