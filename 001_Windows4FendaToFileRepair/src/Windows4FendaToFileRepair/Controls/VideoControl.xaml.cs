/*
 * A WPF user control that shows a repair file's first frame and exposes dependency properties and
 * routed events for the host to bind and handle. Setting Source is the only change acted on here.
 * It clears the current image, then loads a frame path from the file's repair data or extracts one
 * on a worker thread. A stale result is discarded if Source has changed again in the meantime.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using Windows4FendaToFileRepair.Helper;
using Windows4FendaToFileRepair.Models;

namespace Windows4FendaToFileRepair.Controls
{
	public partial class VideoControl : UserControl
	{
		private bool _loaded;
        private static readonly double SEEK = 15000;
        private bool _mediaOpened;
        public static readonly DependencyProperty SourceProperty;
		public static readonly DependencyProperty ThumbPathProperty;

		public static readonly RoutedEvent MediaOpenedEvent;
		public static readonly RoutedEvent SaveFileEvent;
        public static readonly RoutedEvent LockClickEvent;
		public static readonly DependencyProperty IsRegisteredProperty;
        public static readonly DependencyProperty PreRepairStatusProperty;

        /// <summary>
        /// The static constructor registers each property and event once for the type, before any
        /// instance exists. With Direct routing, the events reach only handlers attached to this
        /// control, not its ancestors.
        /// </summary>
        static VideoControl()
		{
			// All four properties share OnPropertyChanged, but it returns early for anything but
			// Source. So changes to ThumbPath, IsRegistered and PreRepairStatus are only stored.
			SourceProperty = DependencyProperty.Register("Source", typeof(FileRepair), typeof(VideoControl), new PropertyMetadata(null, OnPropertyChanged));
			ThumbPathProperty = DependencyProperty.Register("ThumbPath", typeof(string), typeof(VideoControl), new PropertyMetadata(null, OnPropertyChanged));
            IsRegisteredProperty = DependencyProperty.Register("IsRegistered", typeof(bool), typeof(VideoControl), new PropertyMetadata(false, OnPropertyChanged));
            PreRepairStatusProperty = DependencyProperty.Register("PreRepairStatus", typeof(PreRepairStatus), typeof(VideoControl), new PropertyMetadata(PreRepairStatus.None, OnPropertyChanged));
            MediaOpenedEvent = EventManager.RegisterRoutedEvent("MediaOpened", RoutingStrategy.Direct, typeof(RoutedEventHandler), typeof(VideoControl));
			SaveFileEvent = EventManager.RegisterRoutedEvent("SaveFile", RoutingStrategy.Direct, typeof(RoutedEventHandler), typeof(VideoControl));
            LockClickEvent = EventManager.RegisterRoutedEvent("LockClick", RoutingStrategy.Direct, typeof(RoutedEventHandler), typeof(VideoControl));
        }

        public VideoControl()
		{
			InitializeComponent();
		}

        public FileRepair Source
        {
            get { return (FileRepair)GetValue(SourceProperty); }
            set { SetValue(SourceProperty, value); }
        }

        public string ThumbPath
        {
            get { return (string)GetValue(ThumbPathProperty); }
            set { SetValue(ThumbPathProperty, value); }
        }

        /// <summary>
        /// Each event uses add/remove accessors over the routed event, so handlers can be attached
        /// from XAML attributes or with += in code.
        /// </summary>
        public event RoutedEventHandler MediaOpened
        {
            add { AddHandler(MediaOpenedEvent, value); }
            remove { RemoveHandler(MediaOpenedEvent, value); }
        }

        public event RoutedEventHandler SaveFile
        {
            add { AddHandler(SaveFileEvent, value); }
            remove { RemoveHandler(SaveFileEvent, value); }
        }

        public event RoutedEventHandler LockClick
        {
            add { AddHandler(LockClickEvent, value); }
            remove { RemoveHandler(LockClickEvent, value); }
        }

        public bool IsRegistered
        {
            get { return (bool)GetValue(IsRegisteredProperty); }
            set { SetValue(IsRegisteredProperty, value); }
        }

        public PreRepairStatus PreRepairStatus
        {
            get { return (PreRepairStatus)GetValue(PreRepairStatusProperty); }
            set { SetValue(PreRepairStatusProperty, value); }
        }

		private static async void OnPropertyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
            // A new source shows its first frame: the one its repair report took, else the video engine takes it off the UI thread
            if (e.Property != SourceProperty || !(d is VideoControl control))
                return;
            // Clearing the image first keeps the previous file's frame from staying on screen
            // while a new one is fetched, or when the new Source is null or yields no frame.
            control.firstImage.Source = null;
            if (!(e.NewValue is FileRepair file))
                return;
            var frame = file.BeforeRepairThumbPath ?? await Task.Run(() => FileRepairHelper.GetFirstFrame(file.FilePath));
            // The await resumes on the UI thread. If Source was switched to another file while the
            // frame was extracted, this check drops the older result so it cannot overwrite the
            // newer one. A null frame leaves the image empty.
            if (frame != null && control.Source == file)
                control.firstImage.Source = new BitmapImage(new Uri(frame));
		}
    }
}
