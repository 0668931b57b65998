using Windows4FendaToFileRepair.Models;

namespace Windows4FendaToFileRepair.Helper
{
    /// <summary>
    /// 修复策略接口
    /// </summary>
    public interface IRepairModuleStrategy
    {
        /// <summary>
        /// 修复类型
        /// </summary>
        RepairType RepairType{ get; }
    }
}
