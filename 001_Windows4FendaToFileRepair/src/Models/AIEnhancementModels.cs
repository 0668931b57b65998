/*
 * Enumerates AI enhancement command kinds, with AI_CMD_UNKNOWN as the zero default.
 */
using Windows4FendaToFileRepair.Helper;

namespace Windows4FendaToFileRepair.Models
{
	public enum AIEnhancementCmdType
	{
		AI_CMD_UNKNOWN,
		AI_CMD_IMAGE,
		AI_CMD_VIDEO,
		AI_CMD_STOP,
		AI_CMD_PROGRESS
	}
}
