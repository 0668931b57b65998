namespace Windows4FendaToFileRepair.Helper
{
    /// <summary>
    /// Program state kept in the settings
    /// </summary>
    public static class AppSetting
    {
        public static TipInfo TipInfo { get; } = new TipInfo();

        public static AdvertisementConfig AdvertisementConfig { get; } = new AdvertisementConfig();
    }

    /// <summary>
    /// Which page tips were closed (1) or not yet (0)
    /// </summary>
    public class TipInfo
    {
        public int PageEnhancePdf
        {
            get => AppConfigHelper.Instance.GetAppSettingValue(nameof(PageEnhancePdf), 0);
            set => AppConfigHelper.Instance.SetAppSettingValue(nameof(PageEnhancePdf), value.ToString());
        }
    }
}
