/*
 * Plain structs and enums that match the layout and values of Win32 rectangle, point,
 * min/max-info, restart and display-settings definitions. Field order matters because C# structs
 * default to sequential layout when passed to native code.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using Windows4FendaToFileRepair.Helper;

namespace Windows4FendaToFileRepair.Helper
{
	public struct Rect
	{
		public int left;

		public int top;

		public int right;

		public int bottom;
	}

	public struct POINT
	{
		public int x;
		public int y;
	}
	public struct MINMAXINFO
	{
		public POINT ptReserved;
		public POINT ptMaxSize;
		public POINT ptMaxPosition;
		public POINT ptMinTrackSize;
		public POINT ptMaxTrackSize;
	}
	/// <summary>
	/// Same fields in the same order as MINMAXINFO, so both share one memory layout.
	/// </summary>
	public struct Minmaxinfo
	{
		public POINT ptReserved;
		public POINT ptMaxSize;
		public POINT ptMaxPosition;
		public POINT ptMinTrackSize;
		public POINT ptMaxTrackSize;
	}

	/// <summary>
	/// Values are powers of two so they combine, e.g. RESTART_NO_CRASH|RESTART_NO_HANG gives 3.
	/// </summary>
	[Flags]
	public enum RestartEnums
	{
		None = 0,
		RESTART_NO_CRASH = 1,
		RESTART_NO_HANG = 2,
		RESTART_NO_PATCH = 4,
		RESTART_NO_REBOOT = 8
	}

	public enum DevmodeSettings
	{
		ENUM_CURRENT_SETTINGS = -1,
		ENUM_REGISTRY_SETTINGS = -2
	}
}
