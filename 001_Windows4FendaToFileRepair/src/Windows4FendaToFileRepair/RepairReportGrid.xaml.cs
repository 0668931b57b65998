/*
 * Shows a before/after repair report for one FileRepair in a WPF grid. Setting Source fires
 * OnSourcePropertyChanged, which builds an anonymous DataContext for Root from the thumbnail
 * paths, the localized status keys and the issue text of both health reports, then copies the same
 * object into RepairedFile. When Root loads, each side's progress text and preview content are
 * collapsed and its repair and preview borders are shown. Clicking a side opens its thumbnail in a
 * BigReportWindow, and choosing an export format reports it through GAHelper. Exceptions in these
 * handlers are caught and passed to GAHelper.TrackMessage.
 */
using System;
using System.Linq;
using CYSAREX.Language;
using TSMonitorCLR;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Windows4FendaToFileRepair.Helper;
using Windows4FendaToFileRepair.Models;

namespace Windows4FendaToFileRepair.Controls
{
    public partial class RepairReportGrid : Grid
    {
        public RepairReportGrid()
        {
            InitializeComponent();
            // The popup target takes the combo box's ActualWidth as it stands while the
            // constructor runs; later size changes of the combo box are not copied here.
            PART_comboBoxPopupTarget.Width = ExportConvertFormatComboBox.ActualWidth;
        }

        /// <summary>
        /// Source is the only property registered with a change callback; the others just hold
        /// values for bindings.
        /// </summary>
        public static readonly DependencyProperty SourceProperty = DependencyProperty.Register(
            nameof(Source), typeof(FileRepair), typeof(RepairReportGrid), new PropertyMetadata(null, OnSourcePropertyChanged));

        /// <summary>
        /// The setter is private, so this value is only ever set by OnSourcePropertyChanged and
        /// reads back the last FileRepair accepted from Source.
        /// </summary>
        public static readonly DependencyProperty RepairedFileProperty = DependencyProperty.Register(
            nameof(RepairedFile), typeof(FileRepair), typeof(RepairReportGrid), new PropertyMetadata(null));

        public static readonly DependencyProperty ReportImageProperty = DependencyProperty.Register(
            nameof(ReportImage), typeof(ImageSource), typeof(RepairReportGrid), new PropertyMetadata(null));

        public static readonly DependencyProperty IsRegisteredProperty = DependencyProperty.Register(
            nameof(IsRegistered), typeof(bool), typeof(RepairReportGrid), new PropertyMetadata(false));

        public static readonly DependencyProperty FeedbackCommandProperty = DependencyProperty.Register(
            nameof(FeedbackCommand), typeof(ICommand), typeof(RepairReportGrid), new PropertyMetadata(null));

        public static readonly DependencyProperty ExportCommandProperty = DependencyProperty.Register(
            nameof(ExportCommand), typeof(ICommand), typeof(RepairReportGrid), new PropertyMetadata(null));

        public static readonly DependencyProperty SaveCommandProperty = DependencyProperty.Register(
            nameof(SaveCommand), typeof(ICommand), typeof(RepairReportGrid), new PropertyMetadata(null));

        public static readonly DependencyProperty PreviewCommandProperty = DependencyProperty.Register(
            nameof(PreviewCommand), typeof(ICommand), typeof(RepairReportGrid), new PropertyMetadata(null));

        public static readonly DependencyProperty AdvancedRepairCommandProperty = DependencyProperty.Register(
            nameof(AdvancedRepairCommand), typeof(ICommand), typeof(RepairReportGrid), new PropertyMetadata(null));

        public FileRepair Source
        {
            get { return (FileRepair)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        public FileRepair RepairedFile
        {
            get { return (FileRepair)GetValue(RepairedFileProperty); }
            private set { SetValue(RepairedFileProperty, value); }
        }

        public ImageSource ReportImage
        {
            get { return (ImageSource)GetValue(ReportImageProperty); }
            set { SetValue(ReportImageProperty, value); }
        }

        public bool IsRegistered
        {
            get { return (bool)GetValue(IsRegisteredProperty); }
            set { SetValue(IsRegisteredProperty, value); }
        }

        public ICommand FeedbackCommand
        {
            get { return (ICommand)GetValue(FeedbackCommandProperty); }
            set { SetValue(FeedbackCommandProperty, value); }
        }

        public ICommand ExportCommand
        {
            get { return (ICommand)GetValue(ExportCommandProperty); }
            set { SetValue(ExportCommandProperty, value); }
        }

        public ICommand SaveCommand
        {
            get { return (ICommand)GetValue(SaveCommandProperty); }
            set { SetValue(SaveCommandProperty, value); }
        }

        public ICommand PreviewCommand
        {
            get { return (ICommand)GetValue(PreviewCommandProperty); }
            set { SetValue(PreviewCommandProperty, value); }
        }

        public ICommand AdvancedRepairCommand
        {
            get { return (ICommand)GetValue(AdvancedRepairCommandProperty); }
            set { SetValue(AdvancedRepairCommandProperty, value); }
        }

        private static void OnSourcePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is RepairReportGrid grid))
                return;

            // Setting Source to null returns here, so the previous DataContext and RepairedFile
            // stay in place.
            if (!(e.NewValue is FileRepair source))
                return;

            // The resulting strings are language keys, not display text; they are translated below
            // through the LanguageManager indexer.
            GetReportStatusAndMessage(source, out string beforeRepairStatus, out string afterRepairStatus);

            // XAML bindings under Root must use these anonymous property names. Each ZipPath and
            // ThumbnailDataBase64 pair receives the same path. The Before values come from
            // BeforeRepairThumbPath and BeforeRepairHealthReport, and the After values from
            // ThumbPath and AfterRepairHealthReport.
            grid.Root.DataContext = new
            {
                BeforeRepairZipPath = source.BeforeRepairThumbPath,
                BeforeFailDescription = GetIssuesText(source.BeforeRepairHealthReport),
                BeforeThumbnailDataBase64 = source.BeforeRepairThumbPath,
                BeforeRepairStatus = LanguageManager.Instance[beforeRepairStatus],
                AfterRepairZipPath = source.ThumbPath,
                AfterFailDescription = GetIssuesText(source.AfterRepairHealthReport),
                AfterThumbnailDataBase64 = source.ThumbPath,
                AfterRepairStatus = LanguageManager.Instance[afterRepairStatus],
                RepairType = source.RepairType,
            };

            //This is used to return after repair source
            grid.RepairedFile = source;
        }

        /// <summary>
        /// This runs on every Loaded event of Root, so the initial layout is applied again whenever
        /// the grid re-enters the visual tree.
        /// </summary>
        private void Root_Loaded(object sender, RoutedEventArgs e)
        {
            BeforeProgressTb.Visibility = Visibility.Collapsed;
            BeforeRepairBorder.Visibility = Visibility.Visible;
            BeforePreviewContent.Visibility = Visibility.Collapsed;
            BeforePreviewBorder.Visibility = Visibility.Visible;
            Trace.WriteCall(TraceLevel.Info, 0, "Before repair set visible");

            AfterProgressTb.Visibility = Visibility.Collapsed;
            AfterRepairBorder.Visibility = Visibility.Visible;
            AfterPreviewContent.Visibility = Visibility.Collapsed;
            AfterPreviewBorder.Visibility = Visibility.Visible;
            Trace.WriteCall(TraceLevel.Info, 0, "After repair set visible");
        }

        private void ExportConvertFormatSelected(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // SelectedIndex is -1 when the selection is cleared, and nothing is reported in
                // that case.
                if (ExportConvertFormatComboBox.SelectedIndex < 0)
                {
                    return;
                }

                // This requires Source to be set and the selected item to be an
                // ExportConvertFormatOption. Otherwise the exception that follows is handed to the
                // catch block below instead of propagating.
                GAPageCoreFuncName format = Source.RepairType.GetGAPageCoreFuncName();
                ExportConvertFormatOption extension = ExportConvertFormatComboBox.SelectedItem as ExportConvertFormatOption;

                Trace.WriteCall(TraceLevel.Info, 0, $"[Export] Export format");
                // The format is sent together with the option's DisplayName and an empty third
                // argument.
                GAHelper.Instance.SetExportFormat(format, extension.DisplayName, "");

            }
            catch (Exception ex)
            {
                GAHelper.TrackMessage(ex);
            }
        }

        //view large preview
        private void ViewBeforeReport(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // An empty or null before-repair path does nothing at all: no window opens and no
                // trace or analytics call is made.
                if (!string.IsNullOrEmpty(Source.BeforeRepairThumbPath))
                {
                    BigReportWindow view = new BigReportWindow();
                    view.Source = Source.BeforeRepairThumbPath;
                    // IsValidData is checked only after Source has been assigned. When it is
                    // false, the window is closed unshown.
                    if (view.IsValidData)
                    {
                        view.ShowPreview();
                        // ShowDialog blocks, so the trace and analytics calls below run only after
                        // the user closes the preview.
                        view.ShowDialog();
                    }
                    else
                    {
                        view.Close();
                    }
                    // The trace and analytics calls run whether or not the preview was shown,
                    // reading GAName from a window that is already closed.
                    Trace.WriteCall(TraceLevel.Info, 1314, "Before-Repair view preview");
                    GAHelper.Instance.SetAppCoreFun(view.GAName, "", "", "Preview");
                }
            }
            catch (Exception ex)
            {
                GAHelper.TrackMessage(ex);
            }
        }

        /// <summary>
        /// This mirrors ViewBeforeReport but uses ThumbPath, and it takes RoutedEventArgs rather
        /// than MouseButtonEventArgs.
        /// </summary>
        private void ViewAfterReport(object sender, RoutedEventArgs e)
        {
            try
            {
                // An empty or null repaired-file path skips the preview, trace and analytics
                // entirely.
                if (!string.IsNullOrEmpty(Source.ThumbPath))
                {
                    BigReportWindow view = new BigReportWindow();
                    view.Source = Source.ThumbPath;
                    if (view.IsValidData)
                    {
                        view.ShowPreview();
                        view.ShowDialog();
                    }
                    else
                    {
                        view.Close();
                    }
                    Trace.WriteCall(TraceLevel.Info, 1314, "After-Repair view preview");
                    GAHelper.Instance.SetAppCoreFun(view.GAName, "", "", "Preview");
                }
            }
            catch (Exception ex)
            {
                GAHelper.TrackMessage(ex);
            }
        }

        /// <summary>
        /// Both keys depend only on RepairStatus. For example, Failed yields
        /// "Repair_Before_Status_Error" and "Repair_After_Status_Error". Any status without its own
        /// case, including None, uses its enum name as the key, so None gives "None" for both.
        /// </summary>
        private static void GetReportStatusAndMessage(FileRepair report, out string beforeRepairStatus, out string afterRepairStatus)
        {
            beforeRepairStatus = report.RepairStatus.ToString();
            switch (report.RepairStatus)
            {
                case RepairStatus.AdvanceSuccess:
                    beforeRepairStatus = "Repair_Before_Status_Advance_Sample";
                    break;
                case RepairStatus.Failed:
                    beforeRepairStatus = "Repair_Before_Status_Error";
                    break;
                case RepairStatus.None:
                default:
                    beforeRepairStatus = report.RepairStatus.ToString();
                    break;
            }


            // The after-repair key follows the same mapping as above, using the After key prefix.
            afterRepairStatus = report.RepairStatus.ToString();
            switch (report.RepairStatus)
            {
                case RepairStatus.AdvanceSuccess:
                    afterRepairStatus = "Repair_After_Status_Advance_Sample";
                    break;
                case RepairStatus.Failed:
                    afterRepairStatus = "Repair_After_Status_Error";
                    break;
                case RepairStatus.None:
                default:
                    afterRepairStatus = report.RepairStatus.ToString();
                    break;
            }
        }

        /// <summary>
        /// The issues of a health report as text, with the share of the file that is damaged
        /// </summary>
        private static string GetIssuesText(RepairHealthReport report)
        {
            // A missing health report yields empty text rather than "0%", so that side shows no
            // damage line.
            if (report == null)
                return string.Empty;
            // If DamagePercent is 40 and DisplayIssues holds two values, the result is "40% "
            // followed by their two translated names joined with ", ". An empty issue list leaves
            // just "40% ".
            return $"{report.DamagePercent}% {string.Join(", ", report.DisplayIssues.Select(issue => LanguageManager.Instance[issue.ToString()]))}";
        }
    }
}
