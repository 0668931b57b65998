/*
 * Byte enum of five export path choices, where None is the zero default.
 */
namespace Windows4FendaToFileRepair.Models;

public enum ExportPathType : byte
{
	None,
	Respective,
	Optional,
	Default,
	Manual
}
