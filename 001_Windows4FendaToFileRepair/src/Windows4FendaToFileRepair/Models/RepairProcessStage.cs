/*
 * Byte enum of repair stages, from None at zero through Cancelled at five.
 */
namespace Windows4FendaToFileRepair.Models;

public enum RepairProcessStage : byte
{
	None,
	AnalyzingFileStructure,
	RestoringReadableContent,
	VerifyingRepairResult,
	Repairing,
	Cancelled
}
