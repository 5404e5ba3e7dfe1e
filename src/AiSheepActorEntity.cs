/*
 * Moves an agent by weighted steering. OnUpdate sums each steering force times its weight, at most
 * once per ComputeInterval, clamps the sum to MaxForce and divides it by Mass to get Acceleration.
 * OnFixedUpdate integrates that acceleration into Velocity, caps the speed, moves the transform
 * and, for the head sheep, turns it toward the velocity. Initialize must run before the updates,
 * because it caches SqrMaxSpeed from MaxSpeed. With an empty SteeringList both update steps do
 * nothing.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 拥有AI物理与物理运动的喇叭
/// </summary>
public abstract class AiSheepActorEntity : SheepActorEntity
{
    /// <summary>
    /// 最大转向力
    /// </summary>
    public float MaxForce = 100;

    [Header("AI角色的质量")]
    public float Mass=1;

    /// <summary>
    /// 阻力
    /// </summary>
    public float Damping = 10;

    /// <summary>
    /// 计算参数的间隔时间
    /// </summary>
    public float ComputeInterval = 0.3f;

    /// <summary>
    /// AI转向器列表
    /// </summary>
    public List<ISteering> SteeringList = new List<ISteering>();

    /// <summary>
    /// 最大速度的平方
    /// </summary>
    protected float SqrMaxSpeed;

    /// <summary>
    /// 转向力
    /// </summary>
    private Vector3 _steeringForce;

    /// <summary>
    /// 加速度
    /// </summary>
    protected Vector3 Acceleration;

    private float timer;

    private Vector3 _moveDistance;

    public override void Initialize(IEntity entity = null)
    {
        base.Initialize(entity);

        _steeringForce = new Vector3();

        // Cached once, so changing MaxSpeed later leaves the cap test using the old squared value
        // while the rescale uses the new one.
        SqrMaxSpeed = MaxSpeed * MaxSpeed;

        timer = 0f;


        _moveDistance = new Vector3();

        InitVar();
    }

    public virtual void InitVar()
    {

    }

    public override void OnUpdate()
    {
        base.OnUpdate();

        if (SteeringList.Count > 0)
        {
            timer += Time.deltaTime;

            // _steeringForce is reset every frame, but Acceleration keeps its last value between
            // computations, so the agent keeps accelerating with it.
            _steeringForce = new Vector3();
            // 每一定间隔时间，计算一次转向力
            if (timer > ComputeInterval)
            {
                for (int i = 0; i < SteeringList.Count; ++i)
                {
                    var steering = SteeringList[i];
                    // Weight，指这个转向比重，行为不同着比重也不同
                    _steeringForce += steering.Force() * steering.Weight;
                }
                // 转向力不能超过最大转向力，即能力不能超过界限值，这样取值比较稳定
                _steeringForce = Vector3.ClampMagnitude(_steeringForce, MaxForce);
                // Example: a summed force of (300,0,0) with MaxForce 100 clamps to (100,0,0); with
                // Mass 1 the acceleration is (100,0,0).
                Acceleration = _steeringForce / Mass;
                // The timer is reset to zero rather than reduced by the interval, so any time
                // beyond ComputeInterval is dropped.
                timer = 0;
            }
        }
    }

    public override void OnFixedUpdate()
    {
        base.OnFixedUpdate();

        if (SteeringList.Count > 0)
        {
            // Example: an acceleration of (100,0,0) over a 0.02 s fixed step adds (2,0,0) to
            // Velocity.
            Velocity += Acceleration * Time.fixedDeltaTime;

            //速度的平方如果大于最大速度的平方
            if (Velocity.sqrMagnitude > SqrMaxSpeed)
            {
                // Example: a velocity of (30,40,0) has length 50; with MaxSpeed 10 it becomes
                // (6,8,0).
                Velocity = Velocity.normalized * MaxSpeed;
            }

            _moveDistance = Velocity * Time.fixedDeltaTime;

            // Both the stored velocity and this step's displacement lose their y component after
            // the speed cap, so the horizontal speed may end up below MaxSpeed.
            if (IsPlanar)
            {
                Velocity.y = 0;

                _moveDistance.y = 0;
            }


            this.transform.position += _moveDistance;

            // The small threshold skips rotation when the agent has nearly stopped and has no
            // usable direction; only the head sheep rotates here.
            if (Velocity.sqrMagnitude > 0.00001 && this.SheepType == SheepType.HeadSheep)
            {
                // Inside the fixed step Time.deltaTime equals the fixed step length. With Damping
                // 10 and a 0.02 s step, t is 0.2, so forward turns a fifth of the way toward the
                // velocity each step.
                var _targetForward = Vector3.Slerp(transform.forward, Velocity, Damping * Time.deltaTime);

                if (IsPlanar)
                {
                    _targetForward.y = 0;
                }

                this.transform.forward = _targetForward;
            }
        }
    }
}
