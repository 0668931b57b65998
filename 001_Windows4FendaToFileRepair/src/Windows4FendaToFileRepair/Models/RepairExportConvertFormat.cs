/*
 * Byte enum of eighteen export formats, from None at zero through EpubPackage at seventeen.
 */
namespace Windows4FendaToFileRepair.Models;

public enum RepairExportConvertFormat : byte
{
	None,
	MP4,
	MOV,
	AVI,
	MKV,
	JPG,
	PNG,
	WEBP,
	MP3,
	WAV,
	W4V,
	WMV,
	MP4H265,
	MP4AV1,
	JPEG,
	BMP,
	EpubUnpackage,
	EpubPackage
}
