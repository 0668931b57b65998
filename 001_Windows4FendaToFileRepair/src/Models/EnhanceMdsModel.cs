
/*
 * Plain pairing of an EnhanceModel with the RepairType it is handled under, plus a fixed
 * localisation key for the repair-state text. It raises no change notifications, so setting either
 * property does not refresh a bound view.
 */
namespace Windows4FendaToFileRepair.Models
{
    /// <summary>
    /// 加速修复处理模型
    /// </summary>
    public class EnhanceMdsModel
    {
        /// <summary>
        /// 加速模型
        /// </summary>
        private EnhanceModel enhanceModel;

        /// <summary>
        /// 加速模型
        /// </summary>
        public EnhanceModel EnhanceModel
        {
            get
            {
                return enhanceModel;
            }
            set
            {
                enhanceModel = value;
            }
        }

        /// <summary>
        /// 修复类型
        /// </summary>
        private RepairType repairType;

        /// <summary>
        /// 修复类型
        /// </summary>
        public RepairType RepairType
        {
            get { return repairType; }
            set { repairType = value; }
        }

        /// <summary>
        /// 状态
        /// </summary>
        public string LanguageKey
        {
            get
            {
                return "lang_common_repair_state";
            }
        }
    }
}
