/*
 * Runs callbacks on a UI dispatcher queue, in awaitable and non-awaitable forms; ChangeFrame sets
 * the frame the service works with.
 */
using System.Threading.Tasks;

using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml.Controls;

using SmartSwitchApp.Core.IServices;

namespace SmartSwitchApp.Services.Interfaces;
public interface IUIThreadService : IDependencyInjection
{
    void ChangeFrame(Frame frame);
    Task UpdateUIThreadAsync(DispatcherQueueHandler callback);
    void UpdateUIThread(DispatcherQueueHandler callback);
}
