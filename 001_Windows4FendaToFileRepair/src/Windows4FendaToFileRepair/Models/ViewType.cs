/*
 * Int enum that selects View, the zero default, or List layout.
 */
namespace Windows4FendaToFileRepair.Models;

public enum ViewType
{
	View,
	List
}
