/*
 * Creates one instance of T on first access to Instance, using the parameterless constructor. The
 * dictionary is static per closed type T and keyed by typeof(T), so it holds at most one entry.
 */
using System;
using System.Collections.Concurrent;

namespace SmartSwitchApp.Core.Utils;

public static class Singleton<T> where T : new()
{
    private static readonly ConcurrentDictionary<Type, T> _instances = new();

    public static T Instance => _instances.GetOrAdd(typeof(T), t => new T());
}
