namespace Windows4FendaToFileRepair.Models;

/// <summary>
/// Commands that a page asks the main window to carry out
/// </summary>
public enum CommandKey
{
	OnShowExportConvertPop,
	OnShowConvertExportHpop,
	OnShowRepairTypeTip
}
