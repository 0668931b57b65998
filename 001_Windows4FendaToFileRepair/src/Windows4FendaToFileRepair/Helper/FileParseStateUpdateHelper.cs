using System.Collections.Concurrent;
using System.Collections.Generic;
using Windows4FendaToFileRepair.Models;

namespace Windows4FendaToFileRepair.Helper
{
    /// <summary>
    /// Overall parse state of the added files, by file name
    /// </summary>
    public class FileParseStateUpdateHelper
    {
        public static FileParseStateUpdateHelper Instance { get; } = new FileParseStateUpdateHelper();

        public ConcurrentDictionary<string, OverallFileParseState> OverallFileParseStatusList { get; } = new ConcurrentDictionary<string, OverallFileParseState>();
    }

    /// <summary>
    /// Parse states of the repaired files, by file path
    /// </summary>
    public static class RepairJsonFileParser
    {
        public static ConcurrentDictionary<string, FileParseState> FullUpdateFileParseStates { get; } = new ConcurrentDictionary<string, FileParseState>();

        public static void UpdateFileParseStates(IEnumerable<FileRepair> files, FileParseState state)
        {
            foreach (var file in files)
            {
                file.JsonProcessStatus = state;
                FullUpdateFileParseStates[file.FilePath] = state;
            }
        }
    }
}
