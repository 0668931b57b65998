using System.ComponentModel;
using Windows4FendaToFileRepair.Dialogs;
using Windows4FendaToFileRepair.Helper;

namespace Windows4FendaToFileRepair
{
    /// <summary>
    /// The purchase entries of the main window; the store stand-in leads them to the buy address.
    /// </summary>
    public partial class MainWindow
    {
        public static MainWindow Instance => _instance;

        public PurchaseViewModel PurchaseViewModel { get; } = new PurchaseViewModel();

        // No purchase window is embedded in this program.
        public bool IsProductItemEnabled(ProductItemType type)
        {
            return false;
        }

        public void ShowUpgradeService(UpgradeServiceType type, object sender)
        {
            PurchaseViewModel.InitGoodsInfos(ProductLinkType.Web, type);
        }

        public void OpenPurchasePage(PurchaseExtentSource currentPurchaseExtentSource, object sender)
        {
            PurchaseViewModel.InitGoodsInfos(ProductLinkType.Web, UpgradeServiceType.BuyButton);
        }

        // An unpaid user leaving the program is offered the purchase once more.
        protected override void OnClosing(CancelEventArgs e)
        {
            if (!UserHelper.IsProLicense)
            {
                CloseDialog.ShowDialog(Title, null, Icon);
            }
            base.OnClosing(e);
        }

        public void Start_GAIdentification()
        {
            GAManager.SendGAEvent(GAPageCategory.Home, GAPageCoreFuncName.Home, GAPageAction.Load);
        }
    }
}
