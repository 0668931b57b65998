using System;
using System.IO;
using System.Windows;
using System.Windows.Media.Imaging;

namespace Windows4FendaToFileRepair
{
    /// <summary>
    /// A report image at full size
    /// </summary>
    public partial class BigReportWindow : Window
    {
        public BigReportWindow()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Path of the image
        /// </summary>
        public string Source { get; set; }

        public bool IsValidData => File.Exists(Source);

        /// <summary>
        /// Name of the view for the analytics
        /// </summary>
        public string GAName => nameof(BigReportWindow);

        public void ShowPreview()
        {
            PreviewImage.Source = new BitmapImage(new Uri(Path.GetFullPath(Source)));
        }
    }
}
