/*
 * Byte enum of preview modes (None, Compared or Scroll), valued from zero.
 */
namespace Windows4FendaToFileRepair.Models;

public enum PreViewType : byte
{
	None,
	Compared,
	Scroll
}
