/*
 * Abstract base for a leading sheep that owns a flock. Subclasses create followers, stop them and
 * destroy them all. The shared fields track use, death, the follower count, a default facing and a
 * target object. Acquire and release only toggle the recycling flag on top of the base behaviour.
 */
using DataBase;
using UnityEngine;

public abstract class HeadSheepActorEntity : SheepActorEntity
{
    public bool IsUse;

    /// <summary>
    /// 牧羊犬过去多少只羊了
    /// </summary>
    public int FlockNum;

    /// <summary>
    /// 默认的朝向
    /// </summary>
    public Quaternion LookQuaternion;

    /// <summary>
    /// 找到的目标对象
    /// </summary>
    public GameObject TargetGo;

    /// <summary>
    /// 名称
    /// </summary>
    public string SheepName;

    /// <summary>
    /// 是否死亡
    /// </summary>
    public bool IsDie;

    #region 抽象方法

    public abstract FlockSheepActorEntity CreateFlockSheepActorEntity(TrInfo trInfo);

    public abstract void StopHeadSheepActorEntity();
    public abstract void DestoryAllSheepActorEntity();

    #endregion

    #region 初始化和生命周期函数

    public override void OnActorAcquire()
    {
        base.OnActorAcquire();
        IsRecycling = false;
    }

    public override void OnActorRelease()
    {
        base.OnActorRelease();
     
        IsRecycling = true;
    }

    #endregion
}
