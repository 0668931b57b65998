/*
 * Int enum of repair findings, listing video, image and document damage kinds first, followed by
 * entries for outcomes and advice.
 */
namespace Windows4FendaToFileRepair.Models;

public enum RepairHealthIssueType
{
	VideoHeaderCorrupt,
	VideoContainerCorrupt,
	VideoIndexCorrupt,
	VideoTrackCorrupt,
	VideoTimelineCorrupt,
	VideoCodecParametersCorrupt,
	VideoStreamIncomplete,
	VideoContentDamaged,
	VideoMetadataCorrupt,
	ImageHeaderCorrupt,
	ImageStructureCorrupt,
	ImageDataIncomplete,
	ImagePixelDataDamaged,
	ImageEncodingParametersCorrupt,
	ImageColorProfileCorrupt,
	ImageMetadataCorrupt,
	DocumentHeaderCorrupt,
	DocumentStructureCorrupt,
	DocumentContentDamaged,
	DocumentSheetMissing,
	FileStructureIntact,
	RepairSuccessRateHigh,
	RepairCompleted,
	SaveToViewFullContent,
	FileSeverelyDamaged,
	ContactSupportRecommended,
	/// <summary>
	/// None comes last with value 26, so the zero default is VideoHeaderCorrupt, not None.
	/// </summary>
	None
}
