// Stand-in for the analytics service that received each repaired file's record: writes it to the program's log.
using System.Threading.Tasks;
using NLog;
using Windows4FendaToFileRepair.Models;

namespace Windows4FendaToFileRepair.Helper
{
    public class FileRepairAgentSupportManager
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        public static FileRepairAgentSupportManager Instance { get; } = new FileRepairAgentSupportManager();

        public Task SendData(IGaFileInfo fileInfo)
        {
            Logger.Info($"GA file: result={fileInfo.GaResult} code={fileInfo.GaCode} decodable={fileInfo.GaFileDecodable}");
            return Task.CompletedTask;
        }
    }
}
