/*
 * Signed-byte enum of eight media commands, valued from zero in declared order.
 */
namespace Windows4FendaToFileRepair.Models;

public enum AVCmd : sbyte
{
	OpenFile,
	Play,
	Pause,
	Resume,
	Seek,
	Stop,
	Close,
	Volume
}
