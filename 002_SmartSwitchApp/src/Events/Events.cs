/*
 * Subscription handle that pairs a handler with a callback, and passes itself to that callback
 * when it is disposed, or when it is finalized without having been disposed.
 */
using System;

namespace SmartSwitchApp.Events;

public class Events<T> : IDisposable
{
    private readonly Action<Events<T>> _eventAggregatorReference;
    private bool _isDisposed;

    public Action<T> Action { get; }

    public Events(Action<T> action, Action<Events<T>> eventAggregator)
    {
        Action = action;
        _eventAggregatorReference = eventAggregator;
    }

    ~Events()
    {
        if (!_isDisposed)
        {
            Dispose();
        }
    }

    /// <summary>
    /// Each call runs the callback again; the flag only keeps the finalizer from repeating it.
    /// </summary>
    public void Dispose()
    {
        _eventAggregatorReference?.Invoke(this);
        _isDisposed = true;
    }
}
