/*
 * Runs callbacks on the UI thread of the frame passed to ChangeFrame, which must be called first
 * because _frame starts null.
 */
using Microsoft.UI.Dispatching;
using Microsoft.UI.Xaml.Controls;
using SmartSwitchApp.Core.IServices;
using SmartSwitchApp.Services.Interfaces;
using System;
using System.Threading.Tasks;

namespace SmartSwitchApp.Services
{
    public class UIThreadService : IUIThreadService, IDependencyInjection
    {
        private Frame _frame;

        public void ChangeFrame(Frame frame) { this._frame = frame; }

        public async Task UpdateUIThreadAsync(DispatcherQueueHandler callback)
        {
            // Only the enqueue runs on a pool thread, so the task completes once the callback is
            // queued, not once it has run.
            await Task.Run(() => UpdateUIThread(callback));
        }

        public void UpdateUIThread(DispatcherQueueHandler callback)
        {
            _frame.DispatcherQueue.TryEnqueue(callback);
        }
    }
}
