/*
 * Declares keyword-matching modes as combinable flags (Single|Multiple gives 3) and a three-state
 * play status.
 */
using System;

namespace Windows4FendaToFileRepair.Controls.Custom
{
	[Flags]
	public enum KeywordMode
	{
		None = 0,
		Single = 1,
		Multiple = 2
	}

	public enum PlayState
	{
		Stopped,
		Paused,
		Running
	}
}
