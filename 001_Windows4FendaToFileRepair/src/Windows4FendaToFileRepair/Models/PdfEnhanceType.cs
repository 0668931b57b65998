/*
 * Byte enum of PDF enhance levels, where None is zero and Custom is four.
 */
namespace Windows4FendaToFileRepair.Models;

public enum PdfEnhanceType : byte
{
	None,
	HighLow,
	HighMild,
	HighExtreme,
	Custom
}
