// Stand-in for the maker's store configuration and purchase windows (billing service). The store is not
// reachable here: it offers no products, and every purchase entry opens the buy address in the browser.
using System;
using System.Collections.Generic;
using System.Windows;
using Windows4FendaToFileRepair.Models;

namespace Windows4FendaToFileRepair.Helper
{
    public enum ProductKeyType
    {
        Default,
        AI
    }

    public enum ProductLinkType
    {
        Web,
        IAP
    }

    public enum UpgradeServiceType
    {
        BuyButton,
        SignInTextBlock,
        Credit,
        ExitDialog
    }

    public enum ProductItemType
    {
        EmbeddedPurchase
    }

    public enum PurchaseUISelectType
    {
        WindowMain
    }

    public enum PurchaseExtentSource
    {
        CloudEnhance
    }

    public enum PayPlatformType
    {
        PayPal
    }

    public class ProductItem
    {
        public ProductKeyType ProductType { get; set; }

        public ProductLinkType LinkType { get; set; }
    }

    public class ProductInfo
    {
        public ProductItem MainProduct { get; set; }
    }

    public class AppConfigModelLAN
    {
        public static AppConfigModelLAN Ins { get; } = new AppConfigModelLAN();

        public List<ProductInfo> ProductInfos { get; } = new List<ProductInfo>();

        public int Discount { get; set; }
    }

    public class UpgradeEnhanceVM
    {
        public UpgradeEnhanceVM(UpgradeServiceType type, bool isIapOnly = false)
        {
        }

        public List<GoodsInfo> GoodsInfos { get; } = new List<GoodsInfo>();
    }

    public class PurchaseViewModel
    {
        public void InitGoodsInfos(ProductLinkType linkType, UpgradeServiceType type)
        {
            Utils.LoadTxFormSafeUrl(AppConfigHelper.Instance.OpenRegisterAddress);
        }
    }

    public class PurchaseWindow
    {
        public PurchaseWindow(Window owner, PurchaseUISelectType type)
        {
        }

        public void ShowPurchase()
        {
            Utils.LoadTxFormSafeUrl(AppConfigHelper.Instance.OpenRegisterAddress);
        }
    }

    public static class PaypalPayHelper
    {
        public static void SaveBasicInfo(PayPlatformType platform, List<GoodsInfo> goodsInfos, List<Type> succeedDialogs, string label)
        {
            Utils.LoadTxFormSafeUrl(AppConfigHelper.Instance.OpenRegisterAddress);
        }
    }

    public class PaymentSucceedDialog : Window
    {
    }
}
