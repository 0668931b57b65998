/*
 * Byte enum that selects Repair, the zero default, or History content.
 */
namespace Windows4FendaToFileRepair.Models;

public enum RepairContentType : byte
{
	Repair,
	History
}
