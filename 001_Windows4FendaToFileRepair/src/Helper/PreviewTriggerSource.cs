/*
 * Enumerates the four sources a preview can be tagged with, Button being the zero default.
 */
namespace Windows4FendaToFileRepair.Helper
{
	// 预览触发来源
	public enum PreviewTriggerSource
	{
		Button,
		MouseLeftButtonDown,
		RepairReport,
		History
	}
}
