namespace Windows4FendaToFileRepair.Models
{
    public class UserSourceStrategyModel
    {
        /// <summary>
        /// VIP level: 1 VIP, 2 SVIP.
        /// </summary>
        public int? StrategyType { get; set; }
    }
}
