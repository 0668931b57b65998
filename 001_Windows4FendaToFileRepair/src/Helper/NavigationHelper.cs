/*
 * Holds two process-wide yes/no flags behind a lazily created shared instance. Each flag is stored
 * as a long holding 1 or 0 and read and written with Interlocked, so threads see whole, atomic
 * values; both flags start as true.
 */
using System.Threading;

namespace Windows4FendaToFileRepair.Helper
{
    public class NavigationHelper
    {
        private static readonly object _initLock = new object();
        private long _isLogined = 1;
        private long _hasClickBuy = 1;
        private static NavigationHelper _instance;

        public bool IsLogined
        {
            get => Interlocked.Read(ref _isLogined) == 1;
            set => Interlocked.Exchange(ref _isLogined, value ? 1 : 0);
        }

        public bool HasClickBuy
        {
            get => Interlocked.Read(ref _hasClickBuy) == 1;
            set => Interlocked.Exchange(ref _hasClickBuy, value ? 1 : 0);
        }

        /// <summary>
        /// Double-checked locking: the lock is taken only while no instance exists, and the second
        /// check stops two threads that both saw null from creating two instances.
        /// </summary>
        public static NavigationHelper Instance
        {
            get
            {
                if (_instance == null)
                {
                    lock (_initLock)
                    {
                        if (_instance == null)
                        {
                            _instance = new NavigationHelper();
                        }
                    }
                }
                return _instance;
            }
        }
    }
}
