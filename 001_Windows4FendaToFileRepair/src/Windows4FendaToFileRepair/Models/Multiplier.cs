/*
 * Scale enum where None is -1, so the zero default is Customization, not None.
 */
using System;

namespace Windows4FendaToFileRepair.Models;

public enum Multiplier
{
	None = -1,
	Customization,
	NoChange,
	Double,
	Triple,
	Quadruple
}
