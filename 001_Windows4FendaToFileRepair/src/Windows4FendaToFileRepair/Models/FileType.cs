namespace Windows4FendaToFileRepair.Models;

/// <summary>
/// File types named by the engine's health report.
/// </summary>
public static class FileType
{
	public const string FILE_TYPE_VIDEO = "video";

	public const string FILE_TYPE_PHOTO = "photo";

	public const string FILE_TYPE_DOCUMENT = "document";
}
