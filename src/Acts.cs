/*
 * Groups an entity's acts by the lifecycle interfaces each one implements and forwards lifecycle
 * calls to them in the order they were added. AddAct sorts one act into every list whose interface
 * it implements, so one component can sit in several lists. Initialize and UnInitialize reach
 * every registered act without any checks. The three update passes run only while this container's
 * IsEnable is true, and then only for acts whose own IsEnable is true.
 */
using UnityEngine;
using System.Collections.Generic;

public class Acts : IInitializeAct, IExecuteAct, IFixedExecuteAct, ILateExecuteAct, IUnInitializeAct
{
    public readonly List<IInitializeAct> _initializeActs = new List<IInitializeAct>();
    public readonly List<IExecuteAct> _executeActs = new List<IExecuteAct>();
    public readonly List<IFixedExecuteAct> _fixedExecuteActs = new List<IFixedExecuteAct>();
    public readonly List<ILateExecuteAct> _lateExecuteActs = new List<ILateExecuteAct>();
    /// <summary>
    /// Steering acts are only collected here; none of the methods in this class call them, so
    /// whatever combines steering forces has to read this list.
    /// </summary>
    public readonly List<ISteering> _steeringActs = new List<ISteering>();
    public readonly List<IUnInitializeAct> _unInitializeActs = new List<IUnInitializeAct>();

    /// <summary>
    /// Master switch for the three update passes; it does not gate Initialize or UnInitialize.
    /// </summary>
    public bool IsEnable { get; set; }

    public void Initialize(IEntity entity)
    {
        for (int i = 0; i < _initializeActs.Count; i++)
        {
            _initializeActs[i].Initialize(entity);
        }
    }

    public void AddAct(IAct act)
    {
        // The checks are independent ifs rather than else-ifs, so an act that implements both
        // IInitializeAct and IExecuteAct is added to both lists.
        if (act is IInitializeAct)
        {
            _initializeActs.Add((IInitializeAct)act);
        }

        if (act is IExecuteAct)
        {
            // Every execute act is disabled on registration, while fixed and late acts keep their
            // flag. An act that enables itself in Initialize, as SteeringSheepMoveControl does,
            // stays enabled only if Initialize runs after AddAct.
            _executeActs.Add((IExecuteAct)act);
            ((IExecuteAct)act).IsEnable = false;
        }

        if (act is IFixedExecuteAct)
        {
            _fixedExecuteActs.Add((IFixedExecuteAct)act);
        }

        if (act is ILateExecuteAct)
        {
            _lateExecuteActs.Add((ILateExecuteAct)act);
        }

        if (act is ISteering)
        {
            _steeringActs.Add((ISteering)act);
        }

        if (act is IUnInitializeAct)
        {
            _unInitializeActs.Add((IUnInitializeAct)act);
        }
    }

    public void OnUpdate()
    {
        if (IsEnable)
        {
            // Count is re-read on each iteration, so an act added during the pass also runs in the
            // same frame.
            for (int i = 0; i < _executeActs.Count; i++)
            {
                if (_executeActs[i].IsEnable)
                {
                    _executeActs[i].OnUpdate();
                }
            }
        }
    }

    public void OnFixedUpdate()
    {
        if (IsEnable)
        {
            for (int i = 0; i < _fixedExecuteActs.Count; i++)
            {
                if (_fixedExecuteActs[i].IsEnable)
                {
                    _fixedExecuteActs[i].OnFixedUpdate();
                }
            }
        }
    }
    public void OnLateUpdate()
    {
        if (IsEnable)
        {
            for (int i = 0; i < _lateExecuteActs.Count; i++)
            {
                if (_lateExecuteActs[i].IsEnable)
                {
                    _lateExecuteActs[i].OnLateUpdate();
                }
            }
        }
    }

    public void UnInitialize()
    {
        for (int i = 0; i < _unInitializeActs.Count; i++)
        {
            _unInitializeActs[i].UnInitialize();
        }
    }
}
