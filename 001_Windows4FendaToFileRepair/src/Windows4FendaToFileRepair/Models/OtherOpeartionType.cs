/*
 * Byte enum of eleven operation kinds, valued zero through ten in declared order.
 */
namespace Windows4FendaToFileRepair.Models;

public enum OtherOpeartionType : byte
{
	RepairConfig,
	MemCount,
	PageFileSet,
	OpenDiscountDialog,
	GaData,
	FileCollectConfig,
	GaToBuy,
	GaUserType,
	GaUserFirstTime,
	GaUserNowTime,
	GaUserDays
}
