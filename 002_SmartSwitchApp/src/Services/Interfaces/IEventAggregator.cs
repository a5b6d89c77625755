/*
 * Typed publish/subscribe hub. Subscribe returns a handle, and UnSubscribe takes that handle back.
 */
using System;

using SmartSwitchApp.Core.IServices;
using SmartSwitchApp.Events;

namespace SmartSwitchApp.Services.Interfaces;

public interface IEventAggregator : IDependencyInjection
{
    bool Publish<T>(T message);
    Events<T> Subscribe<T>(Action<T> action);
    void UnSubscribe<T>(Events<T> subscription);
}
