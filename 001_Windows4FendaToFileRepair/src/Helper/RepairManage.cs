using System.Collections.Generic;

namespace Windows4FendaToFileRepair.Helper
{
    /// <summary>
    /// Repairs in progress: batches, and the advanced repairs by sample file with their progress.
    /// </summary>
    public static class RepairManage
    {
        public static readonly HashSet<string> repairingSet = new HashSet<string>();

        public static readonly Dictionary<string, int> repairVideoSet = new Dictionary<string, int>();

        public static readonly Dictionary<string, int> repairImageSet = new Dictionary<string, int>();
    }
}
