namespace Windows4FendaToFileRepair.Helper
{
    /// <summary>
    /// Analytics log: each event goes to the program's log, nothing is sent.
    /// </summary>
    public class WriteAliLog
    {
        private static readonly WriteAliLog _instance = new WriteAliLog();

        public static WriteAliLog Instance => _instance;

        public void DataToFileInfo(string message, string category, int level)
        {
            LogService.Debug(category, message);
        }
    }
}
