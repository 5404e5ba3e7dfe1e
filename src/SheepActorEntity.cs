/*
 * Base for sheep actors that holds the flock resource id, the leading head sheep and an
 * assimilating head sheep, and the sheep type, which is FreeSheep unless a subclass changes it.
 */
using System;
using Cinemachine;
using DataBase;
using DG.Tweening;
using Pathfinding;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using Object = System.Object;
using Random = UnityEngine.Random;

public abstract class SheepActorEntity : RoleActorEntity<PlayerCharacterDefine>
{
    public bool IsRecycling;
    public int FlockResId;
    public HeadSheepActorEntity HeadSheepActorEntity;//头羊
    public HeadSheepActorEntity AssimilationHeadSheepActorEntity;//被影响的头羊同化
    public SheepType SheepType = SheepType.FreeSheep;
    

    protected SheepActorEntity()
    {
        
    }

    public class TrInfo
    {
        public Vector3 Pos;
        public Vector3 Rotate;
    }
    
    public TrInfo GetTrInfo()
    {
        // Reuses a TrInfo from the shared pool and overwrites it with the current world position
        // and Euler angles.
        TrInfo trInfo = TrInfoObjPool.Get();
        trInfo.Pos = transform.position;
        trInfo.Rotate = transform.eulerAngles;
        return trInfo;
    }
    /// <summary>
    /// One static pool shared by every sheep actor; the factory makes a new TrInfo and the second
    /// delegate zeroes both fields.
    /// </summary>
    public static ObjectPool<TrInfo> TrInfoObjPool = new ObjectPool<TrInfo>(() => new TrInfo(),
        trInfo =>
        {
            trInfo.Pos = Vector3.zero;
            trInfo.Rotate = Vector3.zero;
        });

}
