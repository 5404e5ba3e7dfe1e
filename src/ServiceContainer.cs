using System;
using System.Collections.Generic;

/// <summary>
/// Keeps each service under the type it was bound as, and all of them in binding order.
/// </summary>
public class ServiceContainer : IServiceLocator
{
    private readonly Dictionary<Type, object> _servicesByType = new Dictionary<Type, object>();
    private readonly List<object> _services = new List<object>();

    /// <summary>
    /// Binding a second service under the same type replaces the first, in its place in the order.
    /// </summary>
    public void BindService<T>(T service) where T : class
    {
        if (service == null)
        {
            throw new ArgumentNullException("service", "Cannot bind a null service as " + typeof(T));
        }

        object old;
        if (_servicesByType.TryGetValue(typeof(T), out old))
        {
            _services[_services.IndexOf(old)] = service;
        }
        else
        {
            _services.Add(service);
        }
        _servicesByType[typeof(T)] = service;
    }

    public T GetService<T>() where T : class
    {
        return GetService(typeof(T)) as T;
    }

    /// <summary>
    /// The service bound as that type; otherwise the first one, in binding order, that is of that
    /// type (a base class or an interface). Null when there is none.
    /// </summary>
    public object GetService(Type type)
    {
        object service;
        if (_servicesByType.TryGetValue(type, out service))
        {
            return service;
        }

        for (int i = 0; i < _services.Count; i++)
        {
            if (type.IsInstanceOfType(_services[i]))
            {
                return _services[i];
            }
        }
        return null;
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
