using System;
using System.Runtime.ExceptionServices;
using System.Security;
using System.Security.Permissions;
using System.Threading;

namespace Windows4FendaToFileRepair.Helper
{
    /// <summary>
    /// Defines object that works with single thread and message loop.
    ///
    /// There are two main public uses for instances of this class:
    /// - The  AVDispatcher  provides an explicit processing thread and
    ///   message loop.
    /// - We associate  AVDispatcher  objects with threads.
    /// </summary>
    public abstract class AVDispatcher
    {
        private readonly Thread _thread;

        /// <summary>
        /// Create the processing thread and start its message loop.
        /// </summary>
        protected AVDispatcher()
        {
            // Dispatcher.Run creates the dispatcher for the new thread and keeps its message loop
            // running until shutdown.
            _thread = new Thread(System.Windows.Threading.Dispatcher.Run);
            ThreadMessageLoop(ApartmentState.STA);
        }
        /// <summary>
        /// Start thread message loop.
        /// </summary>
        /// <param name="apartmentState">Apartment state of the thread.</param>
        private void ThreadMessageLoop(ApartmentState apartmentState)
        {
            // The apartment state has to be set before Start, because it cannot be changed once
            // the thread is running.
            _thread.SetApartmentState(apartmentState);
            // As a background thread, it does not keep the process alive after the foreground
            // threads end.
            _thread.IsBackground = true;
            _thread.Priority = ThreadPriority.Highest;

            _thread.Start();
        }
        /// <summary>
        /// Message entry.
        /// </summary>
        /// <param name="method">Messages.</param>
        public void BeginInvoke(Action method)
        {
            // The action runs on the caller's thread before this returns. A null action is
            // ignored.
            method?.Invoke();
        }
        /// <summary>
        /// Free the resources.
        /// </summary>
        public virtual void AVDispatcherDispose()
        {
            LowADispose();
        }
        /// <summary>
        /// Low level resources.
        /// </summary>
        private void LowADispose()
        {
            // FromThread returns null if the thread has no dispatcher yet, and then no shutdown is
            // sent.
            System.Windows.Threading.Dispatcher.FromThread(_thread)?.InvokeShutdown();
        }
    }
}
