using NLog;

namespace Windows4FendaToFileRepair.Helper
{
    /// <summary>
    /// The program's log, one logger per category.
    /// </summary>
    public static class LogService
    {
        public static void Debug(string category, string message)
        {
            LogManager.GetLogger(category).Debug(message);
        }
    }
}
