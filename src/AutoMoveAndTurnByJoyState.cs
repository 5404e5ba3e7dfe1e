/*
 * Steers a head sheep by joystick: each frame the sheep advances along its facing, and each
 * joystick move event turns it part way toward the stick direction. Initialize caches components
 * and speed data and must run first. Enter creates the input control once, starts the move
 * animation and enables the agent, collider and assimilation, and Exit switches these off again.
 */
using StateMachine;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.Events;

/// <summary>
/// 状态内容
/// </summary>
public class AutoMoveAndTurnByJoyState : EntityState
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

    private Animator _animator;

    private GameObject _playerInput;

    private ETCJoystick _etcJoystick;

    private HeadSheepActorEntity _headSheepActorEntity;
    public NavMeshAgent OwnerAgent;

    private HeadSheepAssimilation _assimilationAct;

    private SphereCollider _sphereCollider;

    /// <summary>
    /// 初始化
    /// </summary>
    /// <param name="entity"></param>
    public override void Initialize(IEntity entity)
    {
        base.Initialize(entity);
        _headSheepActorEntity = (HeadSheepActorEntity)entity;
        OwnerAgent = _headSheepActorEntity.GetComponent<NavMeshAgent>();
        OwnerAgent.speed = _headSheepActorEntity.ObjectData.Speed;
        OwnerAgent.acceleration = _headSheepActorEntity.ObjectData.Acceleration;
        _assimilationAct = GetAct<HeadSheepAssimilation>(_headSheepActorEntity.gameObject);
        _sphereCollider = GetAct<SphereCollider>(_headSheepActorEntity.gameObject);
        // Overrides the 4.5 default, so OnUpdate moves at the data speed from then on.
        _moveSpeed = _headSheepActorEntity.ObjectData.Speed;
    }
    /// <summary>
    /// 进入状态
    /// </summary>
    public override void Enter()
    {
        base.Enter();
        OwnerAgent.enabled = true;
        // The prefab is created and the joystick looked up only on the first Enter; later entries
        // reuse both and just reactivate the object.
        if (_playerInput == null)
        {
            _playerInput = Object.Instantiate(Resources.Load<GameObject>("Prefabs/InputControl/PlayerInput"));
            _etcJoystick = ETCInput.GetControlJoystick("PlayerJoyStick");
        }
        if (_animator==null)
        {
            _animator = _headSheepActorEntity.GetComponentInChildren<Animator>();
        }
        _animator.ResetTrigger("OnIdle");
        _animator.SetTrigger("OnMove");

        _playerInput.SetActive(true);
        // Paired with RemoveListener in Exit so that repeated entries do not stack handlers.
        _etcJoystick.onMove.AddListener(OnMove);
        _sphereCollider.enabled = true;
        _assimilationAct.Initialize(_headSheepActorEntity);
    }

    /// <summary>
    /// 帧循环
    /// </summary>
    public override void OnUpdate()
    {
        base.OnUpdate();
        // Translate works in local space, so the sheep keeps moving along its facing even when the
        // stick is idle; at speed 4.5 that is 4.5 units per second.
        _headSheepActorEntity.transform.Translate(Vector3.forward * Time.deltaTime * _moveSpeed);
        _animator.SetFloat("Speed", _moveSpeed);
    }

    /// <summary>
    /// 移动
    /// </summary>
    public void OnMove(Vector2 dir)
    {
        // Stick x and y map to world x and z, and normalizing keeps only the direction, not how
        // far the stick is pushed.
        _movePoint = new Vector3(dir.x, 0, dir.y).normalized;
        _headSheepActorEntity.LookQuaternion = Quaternion.LookRotation(_movePoint, Vector3.up);
        // Each event turns the sheep by a fraction 8 × deltaTime of the remaining angle, about
        // 0.13 at 60 frames per second. FollowHeadSheepState reads the stored LookQuaternion to
        // align followers.
        _headSheepActorEntity.transform.rotation = Quaternion.Slerp(_headSheepActorEntity.transform.rotation, _headSheepActorEntity.LookQuaternion, _rotateSpeed * Time.deltaTime);
    }

    /// <summary>
    /// 退出状态
    /// </summary>
    public override void Exit()
    {
        base.Exit();
        OwnerAgent.enabled = false;
        _playerInput.SetActive(false);
        _etcJoystick.onMove.RemoveListener(OnMove);
        _sphereCollider.enabled = false;
        _assimilationAct.UnInitialize();
    }
}
