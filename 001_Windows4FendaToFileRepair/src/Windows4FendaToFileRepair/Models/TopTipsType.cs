/*
 * Byte enum of top tip kinds, from None at zero through AiExpandTip at four.
 */
namespace Windows4FendaToFileRepair.Models;

public enum TopTipsType : byte
{
	None,
	ImportProgress,
	ExportProgress,
	EnhanceExportProgress,
	AiExpandTip
}
