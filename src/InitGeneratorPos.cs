/*
 * Enter only runs the base state behaviour and adds nothing.
 */
using StateMachine;
public class InitGeneratorPos : EntityState
{
    public override void Enter()
    {
        base.Enter();
    }
}
