namespace Windows4FendaToFileRepair.Models;

/// <summary>
/// A file that was added to a page
/// </summary>
public class FileNotice
{
	public string FullName { get; set; }
}
