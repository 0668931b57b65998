/*
 * Queries a repair engine about one file over a named pipe, either for a health report or for
 * file-type detection. Each public static method picks an engine singleton with GetRepairEngine
 * and calls that engine's private instance method. The instance method sends the file path through
 * NamedPipeBase and reads a typed reply. An engine counts as present only while its own
 * EngineProcess is running.
 */
using Windows4FendaToFileRepair.Models;
using System.Runtime.CompilerServices;

namespace Windows4FendaToFileRepair.Helper
{
    public abstract class NamedPipeRepair : NamedPipeBase
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private RepairHealthReport GetRepairHealthReport(string filePath)
        {
            string argument = NamedPipeWriteSingleFile(filePath);
            GetRepairHealthReportResult result = null;
            // The request string reaches NamedPipeRead through the supplier, and the reply comes
            // back through the ref parameter.
            NamedPipeRead(ref result, supplier: () => argument);
            // Returns null, not a partial report, when the reply is missing, the report is
            // missing, or err_code is nonzero.
            if (result?.healthReport == null || result.err_code != 0)
            {
                return null;
            }
            var issues = RepairHealthIssueMapper.Map(result.healthReport.FileType, result.healthReport.Issues);
            // A null DamagePercent becomes -1. Health depends only on the mapped issues, so a
            // report with 30 percent damage and no issues still counts as healthy.
            return new RepairHealthReport { DamagePercent = result.healthReport.DamagePercent ?? -1, Issues = issues, IsHealthy = issues.Count == 0 };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private DetectFileTypeResult GetDetectFileTypeResult(string filePath)
        {
            string argument = NamedPipeWriteSingleFile(filePath);
            DetectFileTypeResult result = null;
            NamedPipeRead(ref result, supplier: () => argument);
            // Returned as read and possibly null, with no err_code check, unlike the health-report
            // path.
            return result;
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
            // SupportsRepairHealthReport returns true for every type, so the engine is always
            // queried.
            return SupportsRepairHealthReport(repairType) ? GetRepairEngine(repairType).GetRepairHealthReport(filePath) : null;
        }

        /// <summary>
        /// Query file type detection result from independent repair.exe process.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DetectFileTypeResult DetectFileType(RepairType repairType, string filePath)
        {
            return GetRepairEngine(repairType).GetDetectFileTypeResult(filePath);
        }

        private static NamedPipeRepair GetRepairEngine(RepairType repairType)
        {
            // PhotoRepair and DocRepair have their own engines. Every other repair type falls
            // through to the video engine.
            return repairType switch
            {
                RepairType.PhotoRepair => NamedPipeRepairImage.Instance,
                RepairType.DocRepair => NamedPipeRepairDoc.Instance,
                _ => NamedPipeRepairVideo.Instance
            };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override bool CheckExistProcess()
        {
            // True only when EngineProcess is non-null and has not exited, so a null process
            // counts as absent.
            return EngineProcess is { HasExited: false };
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void NamePipeDispose()
        {
            base.NamePipeDispose();
        }
    }
}
