using Windows4FendaToFileRepair.Models;
using System.Runtime.CompilerServices;

namespace Windows4FendaToFileRepair.Helper
{
    public abstract class NamedPipeRepair : NamedPipeBase
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private RepairHealthReport GetRepairHealthReport(string filePath)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private DetectFileTypeResult GetDetectFileTypeResult(string filePath)
        {
            return null;
        }

        /// <summary>
        /// Whether current installed repair.exe supports repair health report API for repairType.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool SupportsRepairHealthReport(RepairType repairType)
        {
            return true;
        }

        /// <summary>
        /// Query file health report from independent repair.exe process.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static RepairHealthReport QueryRepairHealthReport(RepairType repairType, string filePath)
        {
            return null;
        }

        /// <summary>
        /// Query file type detection result from independent repair.exe process.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DetectFileTypeResult DetectFileType(RepairType repairType, string filePath)
        {
            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override bool CheckExistProcess()
        {
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void NamePipeDispose()
        {
        }
    }
}
