using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using Windows4FendaToFileRepair.Models;

namespace Windows4FendaToFileRepair.Controls
{
    /// <summary>
    /// Interaction logic for ZipViewer.xaml
    /// </summary>
    public partial class ZipViewer : UserControl
    {
        private readonly ObservableCollection<ZipFileMethod> _zipFileMethods;

        private ObservableCollection<ZipFileMethod> ZipFileMethods
        {
            get { return this._zipFileMethods; }
        }

        #region Source

        public static readonly DependencyProperty SourceProperty = DependencyProperty.Register(
            nameof(Source), typeof(FileRepair), typeof(ZipViewer), new PropertyMetadata(default(FileRepair), SourcePropertyChangedHandle));

        public FileRepair Source
        {
            get { return (FileRepair)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        #endregion

        public ZipViewer()
        {
            InitializeComponent();

            this._zipFileMethods = new ObservableCollection<ZipFileMethod>();

            this.TreeDataGrid.ItemsSource = this._zipFileMethods;
        }

        private static void SourcePropertyChangedHandle(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            var us = (ZipViewer)sender;
            FileRepair repair = null;
            if (e.NewValue == null)
                return;

            repair = e.NewValue as FileRepair;

            us.FileNameTb.Text = repair.sample_info.file_name;
            us.FileSizeTb.Text = repair.sample_info.file_size.FormatFileSizeReal();

            us._zipFileMethods.Clear();
            foreach (var filedecodeitem in repair.file_decode)
            {
                ZipFileMethod fileMethod = new ZipFileMethod()
                {
                    FileDecode = filedecodeitem,
                    FileRepair = repair,
                    FileName = filedecodeitem.name,
                    FileNameWithSuffix = String.Format("{0}.{1}", filedecodeitem.name, filedecodeitem.ext),
                    FilePath = AppConfig.Instance.ZipPath + "\\" + filedecodeitem.name + "." + filedecodeitem.ext,
                    FileSize = filedecodeitem.file_size,
                    FileSizeStr = filedecodeitem.file_size.FormatFileSizeReal(),
                    FileLastModifiedTime = filedecodeitem.file_lasttime
                };
                us._zipFileMethods.Add(fileMethod);
            }
        }
    }
}
