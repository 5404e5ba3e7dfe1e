using System;
using System.Collections.Generic;

/// <summary>
/// Keeps each service under the type it was bound as, and all of them in binding order.
/// </summary>
public class ServiceContainer : IServiceLocator
{
    private readonly Dictionary<Type, object> _servicesByType = new Dictionary<Type, object>();
    private readonly List<object> _services = new List<object>();

    public void BindService<T>(T service) where T : class
    {
        _servicesByType.Add(typeof(T), service);
        _services.Add(service);
    }

    public T GetService<T>() where T : class
    {
        return GetService(typeof(T)) as T;
    }

    /// <summary>
    /// The service bound as that type; null when there is none.
    /// </summary>
    public object GetService(Type type)
    {
        object service;
        _servicesByType.TryGetValue(type, out service);
        return service;
    }

    /// <summary>
    /// Every bound service, in binding order.
    /// </summary>
    public IEnumerable<object> AllServices
    {
        get
        {
            return _services;
        }
    }
}
