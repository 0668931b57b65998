/*
 * Lists icon kinds for messages in a byte-backed enum numbered from zero.
 */
namespace Windows4FendaToFileRepair.Helper
{
	public enum MessageIcon : byte
	{
		Info,
		Warn,
		PEWarn,
		Question,
		Error,
		Ok,
		Sad
	}
}
