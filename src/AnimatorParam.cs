/*
 * Holds the Animator parameter names for role speed, idle and move.
 */
using UnityEngine;

public class AnimatorParam
{
    public const string Role_Speed = "Speed";
    public const string Role_OnIdle = "OnIdle";
    public const string Role_OnMove = "OnMove";
}
