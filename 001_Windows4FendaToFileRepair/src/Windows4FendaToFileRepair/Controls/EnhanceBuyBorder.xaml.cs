/*
 * A purchase-benefits bar whose Buy Now button opens the subscribe dialog in Subscribe mode. It
 * passes the configured register address and the name of the current RepairType.
 */
namespace Windows4FendaToFileRepair.Controls
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;
    using Windows4FendaToFileRepair.Helper;
    using Windows4FendaToFileRepair.Models;

    /// <summary>
    /// 购买权益栏
    /// </summary>
    public partial class EnhanceBuyBorder : Border
    {
        public static readonly DependencyProperty RepairTypeProperty =
            DependencyProperty.Register(
                nameof(RepairType),
                typeof(RepairType),
                typeof(EnhanceBuyBorder),
                new PropertyMetadata(RepairType.None));

        /// <summary>
        /// Initializes a new instance of the <see cref="EnhanceBuyBorder"/> class.
        /// </summary>
        public EnhanceBuyBorder()
        {
            InitializeComponent();
        }

        public RepairType RepairType
        {
            set { SetValue(RepairTypeProperty, value); }
            get { return (RepairType)GetValue(RepairTypeProperty); }
        }

        private void BuyNowButtonClicked(object sender, RoutedEventArgs e)
        {
            // RepairType.ToString() yields the enum member name; when the property was never set
            // it keeps its default, so the dialog receives "None".
            Dialogs.SubscribeDialog.ShowDialog(SubscribeType.Subscribe, AppConfigHelper.Instance.OpenRegisterAddress, RepairType.ToString());
        }
    }
}
