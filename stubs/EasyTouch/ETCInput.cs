// Stand-in for ETCInput (Easy Touch Controls): the controls by name, and the frame hook that feeds the joysticks.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class ETCInput
{
    private static readonly List<ETCJoystick> _joysticks = new List<ETCJoystick>();

    /// <summary>The awake joystick whose GameObject has this name, or null.</summary>
    public static ETCJoystick GetControlJoystick(string name)
    {
        for (int i = 0; i < _joysticks.Count; i++)
        {
            if (_joysticks[i] != null && _joysticks[i].gameObject.name == name)
            {
                return _joysticks[i];
            }
        }
        Debug.LogWarning("ETCInput: no joystick named " + name);
        return null;
    }

    internal static void Register(ETCJoystick joystick)
    {
        _joysticks.Add(joystick);
        EngineHost.OnFrame -= OnFrame;
        EngineHost.OnFrame += OnFrame;
        EngineHost.OnReset -= Clear;
        EngineHost.OnReset += Clear;
    }

    internal static void Unregister(ETCJoystick joystick)
    {
        _joysticks.Remove(joystick);
    }

    // Runs on EngineHost.OnFrame: an active, enabled joystick passes on the host's direction while it is not zero.
    private static void OnFrame()
    {
        Vector2 direction = EngineHost.Joystick;
        if (direction == Vector2.zero)
        {
            return;
        }
        ETCJoystick[] joysticks = _joysticks.ToArray();
        for (int i = 0; i < joysticks.Length; i++)
        {
            if (joysticks[i] == null || !joysticks[i].isActiveAndEnabled)
            {
                continue;
            }
            try
            {
                joysticks[i].onMove.Invoke(direction);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }

    private static void Clear()
    {
        _joysticks.Clear();
    }
}
