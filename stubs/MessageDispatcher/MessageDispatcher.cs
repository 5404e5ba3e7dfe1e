// Stand-in for MessageDispatcher (MessageDispatcher package): listeners by message type; delayed messages on the engine's frames.
using System;
using System.Collections.Generic;
using MessageDispatcherNamespace;
using UnityEngine;

public static class MessageDispatcher
{
    private static readonly Dictionary<string, List<MessageHandler>> _listeners = new Dictionary<string, List<MessageHandler>>();
    private static readonly List<PendingMessage> _delayed = new List<PendingMessage>();

    private class PendingMessage
    {
        public Message Message;
        public float Remaining;
    }

    /// <summary>
    /// Adds handler for messages of this type; adding the same handler twice for a type keeps one.
    /// Changes always take effect at once here, so the immediate flag changes nothing.
    /// </summary>
    public static void AddListener(string messageType, MessageHandler handler, bool immediate = false)
    {
        Hook();
        List<MessageHandler> handlers;
        if (!_listeners.TryGetValue(messageType, out handlers))
        {
            handlers = new List<MessageHandler>();
            _listeners.Add(messageType, handlers);
        }
        if (!handlers.Contains(handler))
        {
            handlers.Add(handler);
        }
    }

    /// <summary>Removes handler (equal method and target); a handler removed mid-delivery is not called after.</summary>
    public static void RemoveListener(string messageType, MessageHandler handler, bool immediate = false)
    {
        List<MessageHandler> handlers;
        if (_listeners.TryGetValue(messageType, out handlers))
        {
            handlers.Remove(handler);
        }
    }

    /// <summary>A message with no sender or data. delay is in seconds: 0 delivers now, more delivers in a later frame.</summary>
    public static void SendMessage(string messageType, float delay = 0f)
    {
        SendMessage(null, messageType, null, delay);
    }

    /// <summary>delay is in seconds of scaled time: 0 delivers now, more delivers in a later frame.</summary>
    public static void SendMessage(object sender, string messageType, object data, float delay = 0f)
    {
        Message message = new Message { Type = messageType, Data = data };
        if (delay > 0f)
        {
            Hook();
            _delayed.Add(new PendingMessage { Message = message, Remaining = delay });
            return;
        }
        Deliver(message);
    }

    private static void Deliver(Message message)
    {
        List<MessageHandler> handlers;
        if (!_listeners.TryGetValue(message.Type, out handlers) || handlers.Count == 0)
        {
            return;
        }
        MessageHandler[] snapshot = handlers.ToArray();
        for (int i = 0; i < snapshot.Length; i++)
        {
            if (handlers.Contains(snapshot[i]))
            {
                snapshot[i](message);
            }
        }
    }

    // Runs on EngineHost.OnFrame: counts down the delayed messages sent before this frame.
    private static void OnFrame()
    {
        if (_delayed.Count == 0)
        {
            return;
        }
        float deltaTime = Time.deltaTime;
        PendingMessage[] pending = _delayed.ToArray();
        for (int i = 0; i < pending.Length; i++)
        {
            pending[i].Remaining -= deltaTime;
            if (pending[i].Remaining > 0f)
            {
                continue;
            }
            _delayed.Remove(pending[i]);
            try
            {
                Deliver(pending[i].Message);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }

    private static void Clear()
    {
        _listeners.Clear();
        _delayed.Clear();
    }

    // Idempotent, so it holds even if the engine drops its subscribers on Reset.
    private static void Hook()
    {
        EngineHost.OnFrame -= OnFrame;
        EngineHost.OnFrame += OnFrame;
        EngineHost.OnReset -= Clear;
        EngineHost.OnReset += Clear;
    }
}
