/*
 * Int enum of three subscription kinds, where Subscribe is the zero default.
 */
namespace Windows4FendaToFileRepair.Models;

public enum SubscribeType
{
	Subscribe,
	Supplement,
	SubscribeAndSupplement
}
