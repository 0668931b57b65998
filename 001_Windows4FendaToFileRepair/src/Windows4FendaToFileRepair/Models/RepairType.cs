namespace Windows4FendaToFileRepair.Models;

public enum RepairType : byte
{
	None,
	VideoRepair,
	PhotoRepair,
	PhotoEnhance,
	VideoEnhance,
	PhotoColorizer,
	VideoColorizer,
	DocRepair,
	AudioRepair,
	Repair,
	Enhance,
	AiImage,
	PhotoTrans,
	MoreRepair,
	PdfEnhance,
	AiGeneration,
	AiRepair,
	HistoryRepair,
	File,
	Excel,
	GoogleDrive,
	GoProVideo,
	DroneVideo,
	AiAudio,
	Video = VideoRepair,
	Image = PhotoRepair,
	Doc = DocRepair,
	Audio = AudioRepair
}
