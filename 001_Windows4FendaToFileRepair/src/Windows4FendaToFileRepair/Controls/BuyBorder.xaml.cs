/*
 * A Border that works as a purchase and unlock panel, with bindable title, repair kind,
 * history-preview flag and preview decode state. The buy button opens the license dialog, filled
 * with goods from an upgrade view model. The lock button first records a feature-entry statistic
 * tagged with the current RepairType, then raises LockClick so the hosting view decides what
 * happens next. Whenever the width changes, the backdrop image is resized and shifted so it spans
 * the main window in relation to where the placeholder sits inside it.
 */
namespace Windows4FendaToFileRepair.Controls
{
    using System;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;
    using System.Windows.Media;
    using System.Windows.Threading;
    using Windows4FendaToFileRepair.Helper;
    using Windows4FendaToFileRepair.Models;

    /// <summary>
    /// BuyBorder.xaml 的交互逻辑
    /// </summary>
    public partial class BuyBorder : Border
    {
        private bool isLoaded;

        public static readonly DependencyProperty MainTitleProperty =
            DependencyProperty.Register(
                nameof(MainTitle),
                typeof(string),
                typeof(BuyBorder),
                new PropertyMetadata(string.Empty, MainTitlePropertyChanged));

        public static readonly DependencyProperty RepairTypeProperty =
            DependencyProperty.Register(
                nameof(RepairType),
                typeof(RepairType),
                typeof(BuyBorder),
                new PropertyMetadata(RepairType.None));

        public static readonly DependencyProperty IsHistoryPreviewProperty =
            DependencyProperty.Register(
                nameof(IsHistoryPreview),
                typeof(bool),
                typeof(BuyBorder),
                new PropertyMetadata(default(bool)));

        public static readonly DependencyProperty PreviewFileDecodeProperty =
            DependencyProperty.Register(
                nameof(PreviewFileDecode),
                typeof(FileDecode),
                typeof(BuyBorder),
                new PropertyMetadata(FileDecode.None, PreviewFileDecodePropertyChanged));

        /// <summary>
        /// Direct routing means only handlers attached to this BuyBorder itself receive LockClick;
        /// the event does not bubble to ancestors.
        /// </summary>
        public static readonly RoutedEvent LockClickEvent = EventManager.RegisterRoutedEvent(nameof(LockClick), RoutingStrategy.Direct, typeof(RoutedEventHandler), typeof(BuyBorder));

        public string MainTitle
        {
            set { SetValue(MainTitleProperty, value); }
            get { return (string)GetValue(MainTitleProperty); }
        }

        public RepairType RepairType
        {
            set { SetValue(RepairTypeProperty, value); }
            get { return (RepairType)GetValue(RepairTypeProperty); }
        }

        public bool IsHistoryPreview
        {
            set { SetValue(IsHistoryPreviewProperty, value); }
            get { return (bool)GetValue(IsHistoryPreviewProperty); }
        }

        public FileDecode PreviewFileDecode
        {
            set { SetValue(PreviewFileDecodeProperty, value); }
            get { return (FileDecode)GetValue(PreviewFileDecodeProperty); }
        }

        /// <summary>
        /// Occurs when Lock(Price Button) clicked.
        /// </summary>
        public event RoutedEventHandler LockClick
        {
            add { AddHandler(LockClickEvent, value); }
            remove { RemoveHandler(LockClickEvent, value); }
        }

        private static void MainTitlePropertyChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
        }

        private static void PreviewFileDecodePropertyChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BuyBorder"/> class.
        /// </summary>
        public BuyBorder()
        {
            InitializeComponent();
        }

        private void BuyManuallyButtonClick(object sender, RoutedEventArgs e)
        {
            // The goods list comes from a new UpgradeEnhanceVM built for the BuyButton service
            // type, so each click builds a fresh model.
            Dialogs.AppLicenseDialog.ShowDialog(new UpgradeEnhanceVM(UpgradeServiceType.BuyButton).GoodsInfos, true);
        }

        private void LockButton(object sender, RoutedEventArgs e)
        {
            // The statistic is written before the event is raised, so it is recorded whatever the
            // LockClick handlers then do.
            FeatureStatisticsDataHelper.CreateFeatureEntryData(FeatureStatisticsDataHelper.FeatureModuleId.EntryCenterBtnPreview, this.RepairType.ToString().RemoveEnter());

            RoutedEventArgs routedEventArgs = new RoutedEventArgs();
            routedEventArgs.RoutedEvent = LockClickEvent;
            RaiseEvent(routedEventArgs);
        }

        private void Border_OnPreRender(object sender, SizeChangedEventArgs e)
        {
            if (e.WidthChanged)
            {
                // A zero width means the control has not been laid out yet, so nothing is sized
                // and the backdrop stays as it was until a real width arrives.
                if (ActualWidth != 0)
                {
                    var controlWidth = ActualWidth;
                    var controlHeight = ActualHeight;

                    var mainWindowWidth = Application.Current.MainWindow.ActualWidth;
                    var mainWindowHeight = Application.Current.MainWindow.ActualHeight;
                    // Position of the placeholder's top-left corner in main-window coordinates;
                    // TransformToAncestor throws if the placeholder is not inside the main
                    // window's visual tree.
                    var matrix = BackdropPlaceholder.TransformToAncestor(Application.Current.MainWindow).Transform(new Point(0, 0));

                    // The image is scaled by the control's width relative to the window space
                    // right of the placeholder, e.g. control 300, window 1000, placeholder X 400
                    // gives 300 / 600 * 1000 = 500.
                    var imageWidth = controlWidth / (mainWindowWidth - matrix.X) * mainWindowWidth;
                    var imageHeight = controlHeight / (mainWindowHeight - matrix.Y) * mainWindowHeight;

                    BackdropImage.Width = imageWidth;
                    BackdropImage.Height = imageHeight;

                    // These are fractions of the window size, e.g. placeholder at (400, 100) in a
                    // 1000x800 window gives 0.4 and 0.125, and the larger, 0.4, is used on both
                    // axes.
                    var offsetX = matrix.X / mainWindowWidth;
                    var offsetY = matrix.Y / mainWindowHeight;
                    var offset = Math.Max(offsetX, offsetY);

                    // The translation is the placeholder position minus that fraction and minus
                    // the placeholder's own left and top margins, e.g. 400 - 0.4 - Margin.Left
                    // horizontally.
                    BackdropImage.RenderTransform = new TranslateTransform((matrix.X - offset) - BackdropPlaceholder.Margin.Left, (matrix.Y - offset) - BackdropPlaceholder.Margin.Top);

                    // The placeholder's corners are set to follow this Border's CornerRadius.
                    BackdropPlaceholder.CornerRadius = CornerRadius;
                    // The image becomes visible only after its size and offset have been set, so
                    // it never shows at a stale size.
                    BackdropImage.Visibility = Visibility.Visible;
                }
            }
        }

        private void BackdropImagePropertyChanged(DependencyObject obj, DependencyPropertyChangedEventArgs eventArgs)
        {
        }

        private void BindBackdropImageSouceAndPlay(DispatcherPriority loadedCompleted = DispatcherPriority.Loaded)
        {
        }

        private void BackdropImageSouceChanged(ImageSource o)
        {
            // A change of backdrop source makes the whole control visible, not just the image.
            Visibility = Visibility.Visible;
        }

        private void UpdateCustomLabel()
        {
        }
    }
}
