/*
 * A lazily created global Contexts maps a config id to the matching per-type Context singleton and
 * asks it to spawn an entity at the given position and rotation. Ids 1001 to 1005 each use their
 * own People entity and context types, all sharing PlayerCharacterDefine data; any other id yields
 * null.
 */
using UnityEngine;

/// <summary>
/// 分布式Context
/// 将go分布到每个独立的Context中
/// Contexts 要做的是为每个Entity创建指定类型的Entity
/// PS:不建议直接访问Contexts来生成go,建议通过每个Context来生成
/// </summary>
public class Contexts
{
    private static Contexts _instance;

    public Contexts()
    {

    }

    /// <summary>
    /// 当前使用的Contexts实例
    /// (skynet最终只会有一个Contexts)
    /// </summary>
    public static Contexts Instance
    {
        get
        {
            // The getter creates an instance on first access. The setter can replace it, and
            // assigning null makes the next read create a fresh one.
            if (_instance == null)
            {
                _instance = new Contexts();
            }
            return _instance;
        }
        set
        {
            _instance = value;
        }
    }

    /// <summary>
    /// 根据配置id创建对应的实体
    /// </summary>
    /// <param name="id">配置中的唯一id</param>
    /// <param name="pos">出生的位置</param>
    /// <param name="rotate">出生的角度</param>
    /// <returns></returns>
    public IEntity CreateEntityById(int id,Vector3 pos, Vector3 rotate)
    {
        IEntity _entity = null;
        // Each case names its own generic Context type, so a new id needs a new case here.
        // Example: id 1003 spawns through People1003Context, while id 2000 returns null, which
        // callers must check.
        switch (id)
        {
            case 1001:
                _entity = Context<People1001Entity, DataBase.PlayerCharacterDefine, People1001Context>.Instance.CreateEntity(pos, rotate);
                break;
            case 1002:
                _entity = Context<People1002Entity, DataBase.PlayerCharacterDefine, People1002Context>.Instance.CreateEntity(pos, rotate);
                break;
            case 1003:
                _entity = Context<People1003Entity, DataBase.PlayerCharacterDefine, People1003Context>.Instance.CreateEntity(pos, rotate);
                break;
            case 1004:
                _entity = Context<People1004Entity, DataBase.PlayerCharacterDefine, People1004Context>.Instance.CreateEntity(pos, rotate);
                break;
            case 1005:
                _entity = Context<People1005Entity, DataBase.PlayerCharacterDefine, People1005Context>.Instance.CreateEntity(pos, rotate);
                break;
            default:
                _entity = null;
                break;
        }

        return _entity;
    }
}
