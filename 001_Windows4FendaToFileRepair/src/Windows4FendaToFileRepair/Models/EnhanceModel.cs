/*
 * Byte enum of enhancement models, where None is zero and the rest run from one to ten.
 */
namespace Windows4FendaToFileRepair.Models;

public enum EnhanceModel : byte
{
	None,
	HP_DENOISING,
	HP_DEOLDIFY,
	HP_FACE_DETECTOR,
	HP_FACE_ENHANCEMENT,
	HP_GENERAL,
	HP_ANIME,
	D4_GENERAL,
	D4_LQFACE,
	D4_MQFACE,
	compatible
}
