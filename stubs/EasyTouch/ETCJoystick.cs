// Stand-in for ETCJoystick (Easy Touch Controls): a joystick whose onMove gets the host's joystick direction each frame.
using System;
using UnityEngine;
using UnityEngine.Events;

public class ETCJoystick : MonoBehaviour
{
    [Serializable]
    public class OnMoveHandler : UnityEvent<Vector2>
    {
    }

    /// <summary>Invoked every frame, before the scripts' Update, while the host holds the joystick off zero.</summary>
    public OnMoveHandler onMove = new OnMoveHandler();

    private void Awake()
    {
        ETCInput.Register(this);
    }

    private void OnDestroy()
    {
        ETCInput.Unregister(this);
    }
}
