using System.Threading;
using NLog;

namespace Windows4FendaToFileRepair.Helper
{
    /// <summary>
    /// Counts the enhance previews opened in this session
    /// </summary>
    public static class CounterHandler
    {
        private static int _count;

        public static void TryPerformCounter()
        {
            LogManager.GetCurrentClassLogger().Info($"Enhance preview {Interlocked.Increment(ref _count)} opened");
        }
    }
}
