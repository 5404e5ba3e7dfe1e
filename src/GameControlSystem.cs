/*
 * Sets up the top-level state machine with the main menu, brawl and brawl end states, starting in
 * the main menu; Initialize and UnInitialize only call the base system.
 */
using StateMachine;
using UnityEngine;

public class GameControlSystem : LogicSystemEntity
{
    public GameControlSystem() { }

    public override void AddSystemStates()
    {
        InternalEntityMachine.AddState<MainMenuEntityState>();
        InternalEntityMachine.AddState<BrawlModeEntityState>();
        InternalEntityMachine.AddState<BrawlModeEndEntityState>();
        InternalEntityMachine.SetInitialState<MainMenuEntityState>();
    }
    
    public override void Initialize(IEntity entity = null)
    {
        base.Initialize(entity);
    }
    
    public override void UnInitialize()
    {
        base.UnInitialize();
    }
}
