namespace Windows4FendaToFileRepair.Models
{
    /// <summary>
    /// 修复前后文件健康原因项
    /// </summary>
    public class RepairHealthReason
    {
        /// <summary>
        /// issues code
        /// </summary>
        public string Code { get; set; }
    }
}
