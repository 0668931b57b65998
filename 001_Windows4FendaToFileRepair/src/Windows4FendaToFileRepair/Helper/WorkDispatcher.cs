/*
 * Runs queued actions one after another on whichever thread calls Run. BeginInvoke enqueues an
 * action and signals the event. The loop drains the queue and blocks on the event when it is
 * empty. Shutdown sets the disposed flag, discards pending actions and signals the event so a
 * waiting loop wakes and exits. The finalizer also calls Shutdown.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace Windows4FendaToFileRepair.Helper
{
    class WorkDispatcher
    {
        private readonly ConcurrentQueue<Action> _queue = new ConcurrentQueue<Action>();
        private readonly AutoResetEvent _autoResetEvent = new AutoResetEvent(false);

        /// <summary>
        /// Stored as a long so Interlocked can read and swap it atomically across threads; 1 means
        /// disposed.
        /// </summary>
        private long _isDisposed = 0;
        public bool IsDisposed
        {
            get { return Interlocked.Read(ref _isDisposed) == 1; }
            private set { Interlocked.Exchange(ref _isDisposed, value ? 1 : 0); }
        }

        ~WorkDispatcher()
        {
            Shutdown();
        }

        public void BeginInvoke(Action method)
        {
            // Actions posted after Shutdown are dropped.
            if (IsDisposed) return;

            _queue.Enqueue(method);
            _autoResetEvent.Set();
        }

        public void Shutdown()
        {
            if(IsDisposed) return;

            IsDisposed = true;
            while (!_queue.IsEmpty)
            {
                _queue.TryDequeue(out _);
            }

            // Wakes a loop blocked in WaitOne so it sees the flag and ends.
            _autoResetEvent.Set();
        }

        public void Run()
        {
            // Clearing the flag lets the dispatcher run again after Shutdown; Run blocks until the
            // loop ends.
            IsDisposed = false;
            DoMessageLoop();
        }

        private void DoMessageLoop()
        {

            while (!IsDisposed)
            {
                try
                {
                    // An AutoResetEvent keeps a Set made before WaitOne, so an action enqueued
                    // between this check and the wait still wakes the loop.
                    if (_queue.IsEmpty)
                    {
                        _autoResetEvent.WaitOne();
                        continue;
                    }

                    // An exception from an action is swallowed below, and the rest of that batch
                    // stays queued for the next pass.
                    while (_queue.TryDequeue(out Action method))
                    {
                        method?.DynamicInvoke();
                    }
                }
                catch
                {
                }

            }

            IsDisposed = true;
        }
    }
}
