/*
 * Int enum of add-file outcomes, where None is the zero default value.
 */
namespace Windows4FendaToFileRepair.Models;

public enum AddFileError
{
	None,
	NotSupported,
	Already,
	LowerSize
}
