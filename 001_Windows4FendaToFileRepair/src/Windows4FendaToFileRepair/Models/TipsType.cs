/*
 * Byte enum of fourteen tip kinds, from None at zero through AddFileResult at thirteen, valued in
 * declared order.
 */
namespace Windows4FendaToFileRepair.Models;

public enum TipsType : byte
{
	None,
	FormatFaceback,
	PreviewPhoto,
	PreviewVideo,
	PreviewDoc,
	PreviewAudio,
	AdvancedPhotoRepair,
	AdvancedVideoRepair,
	AdvancedRepairProgress,
	PreviewVideoEnhance,
	AdvancedDocRepair,
	AdvancedAudioRepair,
	PdfEnhanceConfig,
	AddFileResult
}
