using System;
using System.Collections.Generic;

/// <summary>
/// A pool of plain objects: Get reuses a pushed object or makes one with the factory; Push resets
/// an object with the reset action and keeps it for the next Get.
/// </summary>
public class ObjectPool<T> where T : class
{
    private readonly Stack<T> _stack = new Stack<T>();
    private readonly Func<T> _factory;
    private readonly Action<T> _reset;

    public ObjectPool(Func<T> factory, Action<T> reset)
    {
        _factory = factory;
        _reset = reset;
    }

    public T Get()
    {
        return _stack.Count > 0 ? _stack.Pop() : _factory();
    }

    public void Push(T element)
    {
        _reset(element);
        _stack.Push(element);
    }
}
