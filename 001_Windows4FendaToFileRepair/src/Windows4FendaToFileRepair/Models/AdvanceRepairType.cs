/*
 * Enum of four advanced-repair check states, where None is the zero default.
 */
namespace Windows4FendaToFileRepair.Models;

public enum AdvanceRepairType
{
	None,
	Checking,
	CheckFail,
	CheckSuccess
}
