namespace Windows4FendaToFileRepair.Helper
{
    public enum CreditCore
    {
        ErrorReportEliminationAnalysis,
        ImageEnhance,
        VideoEnhance,
        AudioEnhance,
        PhotoColorize
    }

    /// <summary>
    /// The feature that cloud credits are bought for.
    /// </summary>
    public class CreditsManager
    {
        private static readonly CreditsManager _instance = new CreditsManager();

        public static CreditsManager GetInstance()
        {
            return _instance;
        }

        public CreditCore CreditCore { get; set; }
    }
}
