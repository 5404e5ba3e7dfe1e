/*
 * Spawns the free-sheep generator and the point path at the world origin, then switches every
 * generator in the list on or off together.
 */
using UnityEngine;

public class CreateFreeSheepGeneratorSystem :  LogicSystemEntity
{
    public Generator Generator;

    public PointPath PointPath;

    public override void Initialize(IEntity entity = null)
    {
        // The entity argument is not used.
        Generator = Object.Instantiate(Resources.Load<GameObject>("Prefabs/GeneratorFreeSheep/GeneratorFreeSheep"), Vector3.zero, Quaternion.identity).GetComponent<Generator>();
        PointPath = Object.Instantiate(Resources.Load<GameObject>("Prefabs/PointPath/PointPath"), Vector3.zero, Quaternion.identity).GetComponent<PointPath>();
    }

    /// <summary>
    /// 开始生成NPc
    /// </summary>
    public void StartSpawnNpc()
    {
        // Generator is set only in Initialize, so this method and StopSpawnNpc must be called
        // after it.
        for (int i = 0; i < Generator.GeneratorFreeSheepList.Count; i++)
        {
            Generator.GeneratorFreeSheepList[i].IsEnable = true;
        }
    }
    /// <summary>
    /// 停止生成NPC
    /// </summary>
    public void StopSpawnNpc()
    {
        for (int i = 0; i < Generator.GeneratorFreeSheepList.Count; i++)
        {
            Generator.GeneratorFreeSheepList[i].IsEnable = false;
        }
    }
}
