/*
 * Byte enum of ten pre-repair states, from None through Completed, valued zero to nine.
 */
namespace Windows4FendaToFileRepair.Models;

public enum PreRepairStatus : byte
{
	None,
	Waiting,
	Repairing,
	Success,
	Fail,
	ReRepair,
	Pararm,
	ComlpeteToPreView,
	ComlpeteToFeature,
	Completed
}
