/*
 * A Border with buy and unlock buttons that is shown or hidden according to the page type
 * FeatureActionHelper reports. A change to IsRegistered re-runs UnlockBoderResetFunc, and each
 * button sends its click to FeatureActionHelper.PexConsumptionPointArray with a different page
 * mode.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Windows4FendaToFileRepair.Helper;
using Windows4FendaToFileRepair.Models;

namespace Windows4FendaToFileRepair.Controls
{
    /// <summary>
    /// NavigationBuyBorder.xaml 的交互逻辑
    /// </summary>
    public partial class NavigationBuyBorder : Border
    {
        public NavigationBuyBorder()
        {
            InitializeComponent();
        }
        public RepairType RepairType
        {
            get => (RepairType)GetValue(RepairTypeProperty);
            set => SetValue(RepairTypeProperty, value);
        }
        public static readonly DependencyProperty RepairTypeProperty = DependencyProperty.Register("RepairType", typeof(RepairType), typeof(NavigationBuyBorder), new PropertyMetadata(RepairType.None));

        public bool IsRegistered
        {
            get => (bool)GetValue(IsRegisteredProperty);
            set => SetValue(IsRegisteredProperty, value);
        }
        public static readonly DependencyProperty IsRegisteredProperty = DependencyProperty.Register("IsRegistered", typeof(bool), typeof(NavigationBuyBorder), new PropertyMetadata(false, OnIsRegisteredChange));

        /// <summary>
        /// Runs on any change to IsRegistered and never reads the new value; it only recomputes
        /// visibility.
        /// </summary>
        private static void OnIsRegisteredChange(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((NavigationBuyBorder)d).UnlockBoderResetFunc();
        }

        /// <summary>
        /// Passes the Payment mode, 0 and true, whereas UnlockBtn_Click passes BuyBtn and leaves
        /// the other arguments at the helper's defaults.
        /// </summary>
        private void NavigationBuyBtn_Click(object sender, RoutedEventArgs e)
        {
            FeatureActionHelper.PexConsumptionPointArray(e, AmountWebsitePageMode.Payment, 0, true);
        }

        private void UnlockBtn_Click(object sender, RoutedEventArgs e)
        {

            FeatureActionHelper.PexConsumptionPointArray(e, AmountWebsitePageMode.BuyBtn);
        }

        /// <summary>
        /// For None and ExtractKey it collapses the border and returns early; for any other type it
        /// starts GA identification through MainWindow.Instance.
        /// </summary>
        private void GABoderResetFunc()
        {
            if (RepairType == RepairType.None || RepairType == RepairType.ExtractKey)
            {
                this.Visibility = Visibility.Collapsed;
                return;
            }
            MainWindow.Instance.Start_GAIdentification();
        }
        private void UnlockBoderResetFunc()
        {


            // Free and Preview show the border, except that EmptyFolderClear without the helper's
            // appearance flag returns and leaves visibility unchanged; every other page type
            // collapses it.
            switch (FeatureActionHelper.GetShowPageTypeFunc())
            {
                case PageShowType.Free:
                case PageShowType.Preview:
                    if (this.RepairType == RepairType.EmptyFolderClear && !FeatureActionHelper.IsHasAppearance_EmptyFolderClear())
                        return;
                    this.Visibility = Visibility.Visible;
                    break;
                default:
                    this.Visibility = Visibility.Collapsed;
                    break;
            }

        }

        /// <summary>
        /// 获取当前页面数据统计参数
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, string> GetNameValueCollection()
        {
            // Each call returns a new, empty dictionary.
            Dictionary<string, string> dict = new Dictionary<string, string>();
            return dict;
        }


    }
}
