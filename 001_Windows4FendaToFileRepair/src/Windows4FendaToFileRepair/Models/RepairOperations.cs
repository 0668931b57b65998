/*
 * Byte enum for repair scope, which is None, Single or All.
 */
using System;

namespace Windows4FendaToFileRepair.Models;

public enum RepairOperations : byte
{
	None,
	Single,
	All
}
