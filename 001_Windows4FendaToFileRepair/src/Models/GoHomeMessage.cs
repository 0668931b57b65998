namespace Windows4FendaToFileRepair.Models
{
    /// <summary>
    /// 返回首页消息模型
    /// </summary>
    public class GoHomeMessage
    {
        /// <summary>
        /// 原修复类型
        /// </summary>
        private RepairType oldRepairType;

        /// <summary>
        /// 原修复类型
        /// </summary>
        public RepairType OldRepairType
        {
            get { return oldRepairType; }
            set { oldRepairType = value; }
        }

        /// <summary>
        /// 新修复类型
        /// </summary>
        public RepairType NewRepairType
        {
            // Always Enhance; only OldRepairType differs between messages.
            get { return RepairType.Enhance; }
        }
    }
}
