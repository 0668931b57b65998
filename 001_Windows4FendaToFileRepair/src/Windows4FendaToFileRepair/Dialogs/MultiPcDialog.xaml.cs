/*
 * Displays prices for a three-device and a five-device purchase and hands the chosen product to
 * the PayPal helper. The constructor stores the product list and fills the price texts at once
 * through SetPrice. The list is read by index: entry 0 for three devices and entry 1 for five, so
 * it needs at least two entries. Each purchase button passes a one-item list with its entry, the
 * PaymentSucceedDialog type and a fixed label to PaypalPayHelper.SaveBasicInfo.
 */
using System.Collections.Generic;
using System.Windows;
using TS.MvvmLight.Common.Controls;
using Windows4FendaToFileRepair.Helper;
using Windows4FendaToFileRepair.Models;
using Windows4FendaToFileRepair.Properties;
using Windows4FendaToFileRepair.Views;

namespace Windows4FendaToFileRepair.Dialogs
{
    /// <summary>
    /// 多电脑使用的弹窗 - 点击三台或者五台的购买按钮之后跳出该弹窗，用于显示对应的金额
    /// </summary>
    public partial class MultiPcDialog : Window
    {
        /// <summary>
        /// Index 0 is the three-device offer and index 1 the five-device offer, and both the
        /// purchase buttons and SetPrice rely on that order.
        /// </summary>
        private List<GoodsInfo> GoodsInfos { get; set; }
        public MultiPcDialog(List<GoodsInfo> goodsInfos)
        {
            InitializeComponent();
            this.Owner = MainWindow.Instance;
            this.ShowInTaskbar = false;
            GoodsInfos = goodsInfos;
            // SetPrice has an event-handler signature but is called directly here with the window
            // as sender and null arguments; its body uses neither.
            SetPrice(this, null);
        }

        /// <summary>
        /// 关闭弹窗
        /// </summary>
        private void closeButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Blocks until the window closes; ownership by MainWindow.Instance is set in the
        /// constructor.
        /// </summary>
        public static void ShowDialog(List<GoodsInfo> goodsInfos)
        {
            new MultiPcDialog(goodsInfos).ShowDialog();
        }

        /// <summary>
        /// 点击三台的购买按钮
        /// </summary>
        private void SaveThreePcBtn_Click(object sender, RoutedEventArgs e)
        {
            // 保存基础用户信息
            PaypalPayHelper.SaveBasicInfo(PayPlatformType.PayPal, new() { GoodsInfos[0] }, new() { typeof(PaymentSucceedDialog) }, "Purchase_ThreeDevices_Button_Popup");
        }

        /// <summary>
        /// 点击五台的购买按钮
        /// </summary>
        private void SaveFivePcBtn_Click(object sender, RoutedEventArgs e)
        {
            // 保存基础用户信息
            PaypalPayHelper.SaveBasicInfo(PayPlatformType.PayPal, new() { GoodsInfos[1] }, new() { typeof(PaymentSucceedDialog) }, "Purchase_FiveDevices_Button_Popup");
        }

        /// <summary>
        /// 更换价格
        /// </summary>
        private void SetPrice(object sender, RoutedEventArgs e)
        {
            // The current price is shown as stored, while the former price below is formatted
            // through FormatPriceUtil.
            PriceThreePcTb.Text = this.GoodsInfos[0].Price; // 现价
            SaveThreePcBtn.Tag = this.GoodsInfos[0];

            // The former-price text is hidden, not collapsed, when IsNeedChangePrice returns true,
            // so the layout keeps its space either way.
            FormerThreePcTb.Visibility = FormatPriceUtil.IsNeedChangePrice(this.GoodsInfos[0].PriceBefore, this.GoodsInfos[0].Price) ? Visibility.Hidden : Visibility.Visible;
            FormerThreePcTb.Text = FormatPriceUtil.FormattingPrice(this.GoodsInfos[0].PriceBefore, checkMinuteNumber: true, true); // 原价
            SaveThreePcBtn.Tag = this.GoodsInfos[0];



            PriceFivePcTb.Text = this.GoodsInfos[1].Price; // 现价
            SaveFivePcBtn.Tag = this.GoodsInfos[1];
            FormerFivePcTb.Visibility = FormatPriceUtil.IsNeedChangePrice(this.GoodsInfos[1].PriceBefore, this.GoodsInfos[1].Price) ? Visibility.Hidden : Visibility.Visible;
            FormerFivePcTb.Text = FormatPriceUtil.FormattingPrice(this.GoodsInfos[1].PriceBefore, checkMinuteNumber: true, true); // 原价

        }
    }
}
