/*
 * Flags enum of repair states in which each state is its own bit, so states can be combined.
 */
using System;

namespace Windows4FendaToFileRepair.Models;

[Flags]
public enum RepairStatus
{
	None = 0,
	Waiting = 1,
	Repairing = 4,
	AdvanceRepairing = 8,
	Failed = 0x10,
	Success = 0x20,
	AdvanceSuccess = 0x40,
	AdvanceFailed = 0x80,
	Abort = 0x100,
	AdvanceAbort = 0x200,
	/// <summary>
	/// Completed has the same value as Success, so the two compare equal.
	/// </summary>
	Completed = Success
}
