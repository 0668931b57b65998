/*
 * Enum of ten cloud resolution options, from X2 through AI_Enhance, valued from zero.
 */
namespace Windows4FendaToFileRepair.Models;

public enum CloudResolutionType
{
	X2,
	HD,
	FullHD,
	UltraHD,
	TwoK,
	FourK,
	EightK,
	X3,
	X4,
	AI_Enhance
}
