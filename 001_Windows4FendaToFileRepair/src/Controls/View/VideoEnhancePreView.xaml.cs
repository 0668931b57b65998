/*
 * Shows an AI-enhanced still frame in the cloud enhancement preview and animates a scan line. On a
 * scale change, the handler maps the grid's tagged source path to a per-scale image, decodes it on
 * a worker thread, then sets it on the UI thread. ScanStart builds a looping storyboard and keeps
 * it in scanSb.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Windows.Threading;
using Windows4FendaToFileRepair.Models;
using Windows4FendaToFileRepair.ViewModels;
using System.Runtime.InteropServices;
using System.Windows.Media.Animation;
using System.CodeDom;
using System.IO;

namespace Windows4FendaToFileRepair.Controls.View
{
    /// <summary>
    /// VideoEnhancePreView.xaml 的交互逻辑
    /// </summary>
    public partial class VideoEnhancePreView : UserControl
    {
        private int currentIndex;

        public VideoEnhancePreView()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Acts only when the title's Tag is null and the visible cloud grid carries a path; the
        /// new value is the selected scale label.
        /// </summary>
        private async void CurrentScaleComboBox_OnSelectionChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Any exception, such as a missing per-scale image, leaves the current picture
            // unchanged.
            try
            {
                if (null==EnhanceTitleTextBlock.Tag)
                {
                    if (CloudEnhanceGrid.Visibility == Visibility.Visible && CloudEnhanceGrid.Tag != null)
                    {
                        var filepath = CloudEnhanceGrid.Tag.ToString();
                        // CP9.mp4 is replaced by first_frame.png only when the resource folder
                        // exists; otherwise the path stays as tagged.
                        if (filepath.Equals("CP9.mp4"))
                        {
                            string basePath = AppDomain.CurrentDomain.BaseDirectory;
                            // BaseDirectory normally ends with a separator, so GetParent yields
                            // the base folder itself rather than its parent.
                            string partentPath = Directory.GetParent(basePath).FullName;
                            string resourceDir = partentPath + "\\3rd\\Resource\\Image";
                            if (Directory.Exists(resourceDir))
                            {
                                filepath = System.IO.Path.Combine(resourceDir, "first_frame.png");
                            }
                        }

                        // E.g. "2倍" or "2x" becomes "2"; a null new value gives a null scale.
                        var scale = e.NewValue?.ToString().Trim().Replace("倍", "").Replace("x", "");
                        // E.g. C:\v\clip.mp4 with scale 2 gives C:\v\clip_AI2_0.jpg.
                        string x2 = string.Format("{0}\\{1}_{3}.{2}", System.IO.Path.GetDirectoryName(filepath),
                          System.IO.Path.GetFileNameWithoutExtension(filepath) + "_AI" + scale,
                          "jpg", 0);

                        await Task.Factory.StartNew(() =>
                        {
                            BitmapImage bm = new BitmapImage();
                            using(FileStream fileStream = new FileStream(x2,FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                            {
                                bm.BeginInit();
                                bm.StreamSource = fileStream;
                                // OnLoad decodes during EndInit so the stream can close; Freeze
                                // lets the UI thread use the bitmap.
                                bm.CacheOption = BitmapCacheOption.OnLoad;
                                bm.EndInit();
                                bm.Freeze();
                            }
                            Application.Current.Dispatcher.Invoke(() =>
                            {
                                if (CloudFirstFrameImage != null)
                                    CloudFirstFrameImage.Source = bm;
                            });
                        });

                    }
                }
            }
            catch (Exception ex)
            {
                
            }

        }
        private Storyboard scanSb;
       
        private void CloudScanBorder_OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            
        }
        private void ScanStart()
        {
           scanSb = new Storyboard();
            // Runs from 0 to 196 (6*16+100) over 5.3 s; SpeedRatio 2 makes each pass about 2.65 s.
            var da2 = new DoubleAnimation(0,
                6 * 16 + 100, new Duration(TimeSpan.FromSeconds(5.3)));
            Storyboard.SetTarget(da2, CloudScanLine);
            scanSb.Children.Add(da2);
            // CloudScanLine's RenderTransform must be a TranslateTransform, or Begin throws.
            Storyboard.SetTargetProperty(da2, new PropertyPath("(Rectangle.RenderTransform).(TranslateTransform.Y)"));
            scanSb.RepeatBehavior = RepeatBehavior.Forever;
            scanSb.SpeedRatio = 2;
            scanSb.Children.Add(da2);
            scanSb.Begin();
        }
    }
}
