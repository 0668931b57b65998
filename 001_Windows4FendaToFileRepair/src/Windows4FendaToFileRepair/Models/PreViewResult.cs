/*
 * Byte enum for a preview outcome (None, PreView or Export), valued from zero.
 */
namespace Windows4FendaToFileRepair.Models;

public enum PreViewResult : byte
{
	None,
	PreView,
	Export
}
