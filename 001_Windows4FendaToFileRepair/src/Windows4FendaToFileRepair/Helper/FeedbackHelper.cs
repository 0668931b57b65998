// Stand-in for the maker's feedback window and service: opens the feedback address from the settings in the browser.
namespace Windows4FendaToFileRepair.Helper
{
    public enum FeedbackProduct : long
    {
        FendaToFileRepair = 1
    }

    public static class FeedbackHelper
    {
        public static void ShowFeedback(long productId)
        {
            Utils.LoadTxFormSafeUrl(AppConfigHelper.Instance.GetAppSettingValue("FeedbackAddress", string.Empty));
        }
    }
}
