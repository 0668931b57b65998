using System;
using System.Collections.Concurrent;
using System.Threading;

namespace Windows4FendaToFileRepair.Threading
{
    internal class ActionQueueWorker
    {
        private readonly ConcurrentQueue<Action> _queue = new ConcurrentQueue<Action>();
        private readonly AutoResetEvent _signal;
        /// <summary>
        /// Stored as a long so Interlocked can read and write it. 0 means running; any other value
        /// means stopped.
        /// </summary>
        private long _isStopped;

        public bool IsStopped
        {
            get { return Interlocked.Read(ref this._isStopped) != 0; }
            private set { Interlocked.Exchange(ref this._isStopped, value ? 1L : 0L); }
        }

        public void Enqueue(Action action)
        {
            this._queue.Enqueue(action);
        }

        public void Signal() => this._signal.Set();

        /// <summary>
        /// Only sets the flag. It neither signals nor drains the queue.
        /// </summary>
        public void Stop()
        {
            if (this.IsStopped)
                return;
            this.IsStopped = true;
        }

        /// <summary>
        /// Disposes the signal first, so any later Signal call throws ObjectDisposedException. Then
        /// runs queued actions on this thread until the queue is empty.
        /// </summary>
        private void Release()
        {
            this._signal.Dispose();
            Action action;
            while (this._queue.TryDequeue(out action))
            {
                action();
            }
        }

        public ActionQueueWorker()
        {
            this._signal = new AutoResetEvent(false);
            this.IsStopped = false;
        }
    }
}
