/*
 * Plays a GIF loaded from the file path of a bound FileRepair and closes its pop dialog once the
 * animation completes. Both the constructor and the Source change callback go through GetGif,
 * which passes that path to XamlAnimatedGif's AnimationBehavior on the GifImage element.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Windows4FendaToFileRepair.Models;
using Windows4FendaToFileRepair.ViewModels.Common;
using XamlAnimatedGif;

namespace Windows4FendaToFileRepair.Controls
{
    /// <summary>
    /// GifControl.xaml 的交互逻辑
    /// </summary>
    public partial class GifControl : UserControl
    {
        public FileRepair Source
        {
            get => (FileRepair)GetValue(SourceProperty);
            set => SetValue(SourceProperty, value);
        }
        /// <summary>
        /// Defaults to null, so GetGif loads nothing until a value arrives, and every later change
        /// reloads the GIF through OnSourcePropertyChanged.
        /// </summary>
        public static readonly DependencyProperty SourceProperty = DependencyProperty.Register("Source", typeof(object), typeof(GifControl), new PropertyMetadata(null, OnSourcePropertyChanged));

        private static void OnSourcePropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((GifControl)d).GetGif();
        }
        public GifControl()
        {
            InitializeComponent();
            GetGif();
        }
        private void GetGif()
        {
            if (Source != null)
                AnimationBehavior.SetSourceUri(GifImage, new Uri(Source.FilePath));
        }



        /// <summary>
        /// Each finished animation closes the dialog through ClosePopDialog.
        /// </summary>
        private void GifImage_AnimationCompleted(object sender, RoutedEventArgs e)
        {
            this.ClosePopDialog();

        }

        private void GifImage_Error(DependencyObject d, AnimationErrorEventArgs e)
        {

        }
    }
}
