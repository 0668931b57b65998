using System.Windows;

namespace Windows4FendaToFileRepair.Helper
{
    public enum PageShowType
    {
        Free,
        Preview,
        Paid
    }

    public enum AmountWebsitePageMode
    {
        Payment,
        BuyBtn
    }

    public static class FeatureActionHelper
    {
        /// <summary>
        /// How much of a page an unpaid user sees.
        /// </summary>
        public static PageShowType GetShowPageTypeFunc()
        {
            return UserHelper.IsProLicense ? PageShowType.Paid : PageShowType.Free;
        }

        /// <summary>
        /// Opens the buy address for a buy button.
        /// </summary>
        public static void PexConsumptionPointArray(RoutedEventArgs e, AmountWebsitePageMode mode, int points = 0, bool isTitle = false)
        {
            e.Handled = true;
            Utils.LoadTxFormSafeUrl(AppConfigHelper.Instance.OpenRegisterAddress);
        }

        // This program has no empty-folder cleaner.
        public static bool IsHasAppearance_EmptyFolderClear()
        {
            return false;
        }
    }
}
