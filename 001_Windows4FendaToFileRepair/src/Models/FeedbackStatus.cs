/*
 * Byte-backed enum of three feedback outcomes, where Close is the zero default.
 */
namespace Windows4FendaToFileRepair.Models;

public enum FeedbackStatus : byte
{
	Close,
	Yes,
	No
}
