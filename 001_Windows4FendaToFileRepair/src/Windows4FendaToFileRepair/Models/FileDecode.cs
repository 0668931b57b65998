/*
 * Byte enum of decode outcomes (None, Success or Failed), valued from zero.
 */
namespace Windows4FendaToFileRepair.Models;

public enum FileDecode : byte
{
	None,
	Success,
	Failed
}
