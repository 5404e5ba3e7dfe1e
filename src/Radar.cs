/*
 * From time to time, collects nearby GameObjects that carry a SheepActorEntity into Neighbors, a
 * list that steering components such as separation read. Initialize restricts the mask to physics
 * layer 14, creates the list and enables the component. OnUpdate then rescans each time the
 * accumulated frame time passes CheckInterval.
 */
using Core;
using UnityEngine;
using System.Collections.Generic;

public class Radar : MonoBehaviour,  IExecuteAct, IInitializeAct
{
    public Collider[] Colliders;
    float _timer = 0;

    [Header("邻居列表")]
    public List<GameObject> Neighbors;

    [Header("检测时间")]
    public float CheckInterval = 0.3f;
    [Header("检测范围")]
    public float DetectRadius = 10;

    public LayerMask LayersChecked;
    public bool IsEnable
    {
        get;
        set;
    }

    public void Initialize(IEntity entity)
    {
        LayersChecked = 1 << 14;
        Neighbors = new List<GameObject>();
        IsEnable = true;
    }

    public void OnUpdate()
    {
        if (!IsEnable) return;
        _timer += Time.deltaTime;
        // The check is strictly greater, and the timer resets to zero rather than carrying over
        // leftover time. With 0.2 s frames the timer reaches 0.2 and then 0.4, so the scan runs on
        // every second frame.
        if (_timer > CheckInterval)
        {
            Neighbors.Clear();
            Colliders = Physics.OverlapSphere(transform.position, DetectRadius, LayersChecked);
            foreach (var item in Colliders)
            {
                // Only the collider's own GameObject is checked for the component. The component's
                // own object is not excluded, so it can appear in Neighbors.
                if (item.GetComponent<SheepActorEntity>())
                {
                    Neighbors.Add(item.gameObject);
                }
               
            }
            _timer = 0;
        }
    }
}
