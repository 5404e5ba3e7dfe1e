/*
 * Handles a sheep that has been assimilated. Enter replaces it with a flock sheep of the head that
 * assimilated it, at the same transform, and plays a pooled effect that goes back to the pool one
 * second later. Free and flock sheep are destroyed outright, and a flock sheep also lowers its old
 * head's flock count. A head sheep is not destroyed: it is marked dead, its death is recorded, its
 * own machine switches to NoneState, and if it was the player's head the end-game message is sent.
 */
using MessageDispatcherNamespace;
using StateMachine;
using Umbrace.Unity.PurePool;
using UnityEngine;

public class DestorySelfState : EntityState
{
    private SheepActorEntity _sheepActorEntity;

    public override void Initialize(IEntity entity)
    {
        base.Initialize(entity);
        _sheepActorEntity = (SheepActorEntity)entity;
    }

    public override void Enter()
    {
        base.Enter();
        GameObject effect = null;
        FlockSheepActorEntity flockSheepActorEntity = null;
        switch (_sheepActorEntity.SheepType)
        {
            case SheepType.FlockSheep:
                flockSheepActorEntity = _sheepActorEntity.AssimilationHeadSheepActorEntity.CreateFlockSheepActorEntity
                (
                    _sheepActorEntity.GetTrInfo()
                );
                _sheepActorEntity.HeadSheepActorEntity.FlockNum--;
                _sheepActorEntity.Destroy();
                effect = SkinPeopleCreateSystem.EffectGoPool.Acquire(_sheepActorEntity.GetTrInfo().Pos, Quaternion.identity);
                flockSheepActorEntity.bornTrInfo = flockSheepActorEntity.GetTrInfo();
                break;
            case SheepType.FreeSheep:
                flockSheepActorEntity = _sheepActorEntity.AssimilationHeadSheepActorEntity.CreateFlockSheepActorEntity
                (
                    _sheepActorEntity.GetTrInfo()
                );
                _sheepActorEntity.Destroy();
                effect = SkinPeopleCreateSystem.EffectGoPool.Acquire(_sheepActorEntity.GetTrInfo().Pos, Quaternion.identity);
                flockSheepActorEntity.bornTrInfo = flockSheepActorEntity.GetTrInfo();
                break;
            case SheepType.HeadSheep:
                // Names are compared, so a kill counts for the local player whenever the
                // assimilating head carries the player head's name.
                if (_sheepActorEntity.AssimilationHeadSheepActorEntity.SheepName == Singleton<RuntimeData>.Instance.PlayerHeadSheepActorEntity.SheepName)
                {
                    Singleton<RuntimeData>.Instance.AddLocalPlayerKillCount();
                }
                flockSheepActorEntity = _sheepActorEntity.AssimilationHeadSheepActorEntity.CreateFlockSheepActorEntity
                (
                    _sheepActorEntity.GetTrInfo()
                );
                HeadSheepActorEntity headSheepActorEntity = _sheepActorEntity as HeadSheepActorEntity;
                headSheepActorEntity.IsDie = true;
                Singleton<RuntimeData>.Instance.RecordFlockDeath(headSheepActorEntity.SheepName);
                _sheepActorEntity.InternalEntityMachine.ChangeState<NoneState>();
                effect = SkinPeopleCreateSystem.EffectGoPool.Acquire(_sheepActorEntity.GetTrInfo().Pos, Quaternion.identity);
                // The player's head sends the end-game message with a float 0. Any other head is
                // parked far off at (1000, 1000, 1000) instead of being destroyed.
                if (headSheepActorEntity == Singleton<RuntimeData>.Instance.PlayerHeadSheepActorEntity)
                {
                    MessageDispatcher.SendMessage("BrawlModeEntityState_EndGameMode", (float)0);
                }
                else
                {
                    _sheepActorEntity.transform.position = new Vector3(1000, 1000, 1000);
                }
                flockSheepActorEntity.bornTrInfo = flockSheepActorEntity.GetTrInfo();
                break;
            default:
                break;
        }
        // Only the default branch leaves effect null, so no timer is set for other sheep types.
        if (effect != null)
        {
            // The lambda captures this call's effect, so each entry releases its own instance
            // after 1 second.
            MonoSingleton<Timers.TimersManager>.Instance.SetTimer(this, 1f, () =>
            {
                SkinPeopleCreateSystem.EffectGoPool.Release(effect);
            });
        }
    }
}
