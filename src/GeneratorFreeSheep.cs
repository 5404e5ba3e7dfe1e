/*
 * Spawn point that creates one enabled People1000 entity at its own position and rotation every
 * IntervalTime seconds while IsEnable is true.
 */
using DataBase;
using Timers;
using UnityEngine;
using UnityEngine.Events;

public class GeneratorFreeSheep : MonoBehaviour
{
    [SerializeField]
    private bool _isEnable;

    public Timer Timer;

    /// <summary>
    /// Read only in Awake when the timer is built, so later changes don't alter the interval.
    /// </summary>
    public int IntervalTime = 5;
    
    public bool IsEnable
    {
        get { return _isEnable; }

        set
        {
            _isEnable = value;
            // Needs Timer to exist, so IsEnable must not be set before Awake.
            Timer.SetPaused(!_isEnable);
        }
    }


    void Awake()
    {
        Timer = TimersManager.Instance.SetLoopableTimer(this,IntervalTime, CreateFreeSheep);
        IsEnable = false;
    }

    public void CreateFreeSheep()
    {
        People1000Entity freeSheepEntity = Context<People1000Entity, PlayerCharacterDefine, People1000Context>.Instance.CreateEntity(transform.position,transform.rotation.eulerAngles );
        freeSheepEntity.IsEnable = true;
    }

    

    public void Update()
    {
        // Pressing T destroys every People1000 entity, not only those made here.
        if (Input.GetKeyDown(KeyCode.T))
        {
            Context<People1000Entity, PlayerCharacterDefine, People1000Context>.Instance.DestroyAllEntities();
        }
    }
}
