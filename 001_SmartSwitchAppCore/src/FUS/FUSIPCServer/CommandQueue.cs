/*
 * Command queue that sets a shared AutoResetEvent after each Enqueue, waking one thread waiting on
 * that event.
 */
using System.Collections.Generic;
using SmartSwitchApp.Core.FUS.FUSIPCServer.Commands;
using System.Threading;

namespace SmartSwitchApp.Core.FUS.FUSIPCServer
{
    class CommandQueue : Queue<IFUSCommand>
    {
        private AutoResetEvent _autoResetEvent;

        public CommandQueue(ref AutoResetEvent autoResetEvent)
        {
            this._autoResetEvent = autoResetEvent;
        }

        /// <summary>
        /// The new keyword hides the base Enqueue rather than overriding it, so a call made through
        /// a Queue&lt;IFUSCommand&gt; reference does not signal.
        /// </summary>
        public new void Enqueue(IFUSCommand command)
        {
            base.Enqueue(command);
            this._autoResetEvent.Set();
        }

    }
}
