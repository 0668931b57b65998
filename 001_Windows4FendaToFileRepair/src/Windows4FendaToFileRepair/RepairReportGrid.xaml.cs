using System;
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
            PART_comboBoxPopupTarget.Width = ExportConvertFormatComboBox.ActualWidth;
        }

        public static readonly DependencyProperty SourceProperty = DependencyProperty.Register(
            nameof(Source), typeof(FileRepair), typeof(RepairReportGrid), new PropertyMetadata(null, OnSourcePropertyChanged));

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

            if (!(e.NewValue is FileRepair source))
                return;

            GetReportStatusAndMessage(source, out string beforeRepairStatus, out string afterRepairStatus);

            grid.Root.DataContext = new
            {
                BeforeRepairZipPath = source.BeforeRepairZipPath,
                BeforeFailDescription = source.BeforeRepairFailDescription,
                BeforeThumbnailDataBase64 = source.BeforeRepairThumbnailDataBase64,
                BeforeRepairStatus = beforeRepairStatus,
                AfterRepairZipPath = source.AfterRepairZipPath,
                AfterFailDescription = source.AfterRepairFailDescription,
                AfterThumbnailDataBase64 = source.AfterRepairThumbnailDataBase64,
                AfterRepairStatus = afterRepairStatus,
                RepairType = source.RepairType,
            };

            //This is used to return after repair source
            grid.RepairedFile = source;
        }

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
                if (ExportConvertFormatComboBox.SelectedIndex < 0)
                {
                    return;
                }

                GAPageCoreFuncName format = Source.RepairType.GetGAPageCoreFuncName();
                FileExtension extension = ExportConvertFormatComboBox.SelectedItem as FileExtension;

                Trace.WriteCall(TraceLevel.Info, 0, $"[Export] Export format");
                GAHelper.Instance.SetExportFormat(format, extension.Extension, "");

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
                if (!string.IsNullOrEmpty(Source.BeforeRepairZipPath))
                {
                    BigReportWindow view = new BigReportWindow();
                    view.Source = Source.BeforeRepairZipPath;
                    if (view.IsValidData)
                    {
                        view.ShowPreview();
                        view.ShowDialog();
                    }
                    else
                    {
                        view.Close();
                    }
                    Trace.WriteCall(TraceLevel.Info, 1314, "Before-Repair view preview");
                    GAHelper.Instance.SetAppCoreFun(view.GAName, "", "", "Preview");
                }
            }
            catch (Exception ex)
            {
                GAHelper.TrackMessage(ex);
            }
        }

        private void ViewAfterReport(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!string.IsNullOrEmpty(Source.AfterRepairZipPath))
                {
                    BigReportWindow view = new BigReportWindow();
                    view.Source = Source.AfterRepairZipPath;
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

        private static void GetReportStatusAndMessage(FileRepair report, out string beforeRepairStatus, out string afterRepairStatus)
        {
            beforeRepairStatus = report.BeforeFileRepairReport.RepairStatus.ToString();
            switch (report.BeforeFileRepairReport.RepairStatus)
            {
                case RepairStatus.USER_CANCEL:
                case RepairStatus.SUCCEED:
                    switch (report.RepairType)
                    {
                        case RepairType.AutoRuYi:
                            beforeRepairStatus = "Repair_Before_Status_AutoRuYi";
                            break;
                        case RepairType.Advance:
                            beforeRepairStatus = "Repair_Before_Status_Advance_Sample";
                            break;
                        default:
                            beforeRepairStatus = report.BeforeFileRepairReport.RepairStatus.ToString();
                            break;
                    }
                    break;
                case RepairStatus.FAILED:
                    beforeRepairStatus = "Repair_Before_Status_Error";
                    break;
                case RepairStatus.Red:
                    beforeRepairStatus = "Repair_Before_Status_NeedAdvance";
                    break;
                case RepairStatus.Low:
                    beforeRepairStatus = "Repair_Before_Status_Normal";
                    break;
                case RepairStatus.Middle:
                    beforeRepairStatus = "Repair_Before_Status_Low";
                    break;
                case RepairStatus.High:
                    beforeRepairStatus = "Repair_Before_Status_High";
                    break;
                case RepairStatus.UNKNOWN:
                default:
                    beforeRepairStatus = report.BeforeFileRepairReport.RepairStatus.ToString();
                    break;
            }


            afterRepairStatus = report.AfterFileRepairReport.RepairStatus.ToString();
            switch (report.AfterFileRepairReport.RepairStatus)
            {
                case RepairStatus.USER_CANCEL:
                case RepairStatus.SUCCEED:
                    switch (report.RepairType)
                    {
                        case RepairType.AutoRuYi:
                            afterRepairStatus = "Repair_After_Status_AutoRuYi";
                            break;
                        case RepairType.Advance:
                            afterRepairStatus = "Repair_After_Status_Advance_Sample";
                            break;
                        default:
                            afterRepairStatus = report.AfterFileRepairReport.RepairStatus.ToString();
                            break;
                    }
                    break;
                case RepairStatus.FAILED:
                    afterRepairStatus = "Repair_After_Status_Error";
                    break;
                case RepairStatus.UNKNOWN:
                default:
                    afterRepairStatus = report.AfterFileRepairReport.RepairStatus.ToString();
                    break;
            }
        }
    }
}
