/*
 * A WPF Image that shows video from an AVPlayer by copying each decoded frame into a
 * WriteableBitmap and using that bitmap as its Source. Setting SourcePath calls Play, which opens
 * the path with MediaType and starts the player. The player reports back through four callbacks:
 * an opened result, completion, position and frame buffers. The opened failure and completion
 * callbacks are raised again as bubbling routed events, and position updates the Position
 * property. MediaDispose unhooks those callbacks and releases the player.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using CYSAREX.Media;
using Windows4FendaToFileRepair.Helper;

namespace Windows4FendaToFileRepair.Controls.Custom
{
    public class MediaElement : Image
    {
        public static readonly DependencyProperty VolumeProperty;
        public static readonly DependencyProperty PositionProperty;
        public static readonly DependencyProperty IsPosDragingProperty;
        public static readonly DependencyProperty NaturalDurationProperty;
        public static readonly DependencyProperty PlayStateProperty;
        public static readonly DependencyProperty SourcePathProperty;

        /// <summary>
        /// When nonzero, the next frame first rebuilds the bitmap at the control's current
        /// ActualWidth and ActualHeight, then the flag is cleared.
        /// </summary>
        private byte bitmapDirty;
        public static readonly RoutedEvent MediaOpenedEvent;
        public static readonly RoutedEvent MediaCompletedEvent;
        public static readonly RoutedEvent MediaPositionEvent;
        private AVPlayer player;
        private WriteableBitmap writeableBitmap;

        static MediaElement()
        {
            VolumeProperty = DependencyProperty.Register(nameof(Volume), typeof(double), typeof(MediaElement), new PropertyMetadata(100d));
            PositionProperty = DependencyProperty.Register(nameof(Position), typeof(double), typeof(MediaElement), new PropertyMetadata(0d));
            IsPosDragingProperty = DependencyProperty.Register(nameof(IsPosDraging), typeof(bool), typeof(MediaElement), new PropertyMetadata(false));
            NaturalDurationProperty = DependencyProperty.Register(nameof(NaturalDuration), typeof(double), typeof(MediaElement), new PropertyMetadata(0d));
            PlayStateProperty = DependencyProperty.Register(nameof(PlayState), typeof(PlayState), typeof(MediaElement), new PropertyMetadata(PlayState.Stopped));
            // This metadata sets only a change callback, so SourcePath has no explicit default;
            // WPF calls the callback only when the value actually changes.
            SourcePathProperty = DependencyProperty.Register(nameof(SourcePath), typeof(string), typeof(MediaElement), new PropertyMetadata(new PropertyChangedCallback(OnSourcePathChanged)));
            MediaOpenedEvent = EventManager.RegisterRoutedEvent(nameof(MediaOpened), RoutingStrategy.Bubble, typeof(MediaOpenedEventHandler), typeof(MediaElement));
            MediaCompletedEvent = EventManager.RegisterRoutedEvent(nameof(MediaCompleted), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(MediaElement));
            MediaPositionEvent = EventManager.RegisterRoutedEvent(nameof(MediaPosition), RoutingStrategy.Bubble, typeof(MediaPositionEventHandler), typeof(MediaElement));
        }

        public double Volume
        {
            get { return (double)GetValue(VolumeProperty); }
            set { SetValue(VolumeProperty, value); }
        }
        public double Position
        {
            get { return (double)GetValue(PositionProperty); }
            set { SetValue(PositionProperty, value); }
        }
        public bool IsPosDraging
        {
            get { return (bool)GetValue(IsPosDragingProperty); }
            set { SetValue(IsPosDragingProperty, value); }
        }
        public double NaturalDuration
        {
            get { return (double)GetValue(NaturalDurationProperty); }
            set { SetValue(NaturalDurationProperty, value); }
        }

        public PlayState PlayState
        {
            get { return (PlayState)GetValue(PlayStateProperty); }
            set { SetValue(PlayStateProperty, value); }
        }
        public string SourcePath
        {
            get { return (string)GetValue(SourcePathProperty); }
            set { SetValue(SourcePathProperty, value); }
        }
        public byte MediaType
        {
            get;
            set;
        }
        public event MediaOpenedEventHandler MediaOpened
        {
            add
            {
                AddHandler(MediaOpenedEvent, value);
            }
            remove
            {
                RemoveHandler(MediaOpenedEvent, value);
            }
        }
        private void OnMediaOpenedEvent(bool a)
        {
            // A true argument maps to PlayerType.NoPlay and false to PlayerType.Error; the args
            // also carry the current MediaType.
            RaiseEvent(new MediaOpenedEventArgs(MediaOpenedEvent,
                a ? PlayerType.NoPlay : PlayerType.Error,this.MediaType));
        }
        public event RoutedEventHandler MediaCompleted
        {
            add
            {
                AddHandler(MediaCompletedEvent, value);
            }
            remove
            {
                RemoveHandler(MediaCompletedEvent, value);
            }
        }
        private void OnMediaCompletedEvent()
        {
            RaiseEvent(new RoutedEventArgs(MediaCompletedEvent, this));
        }
        public event MediaPositionEventHandler MediaPosition
        {
            add
            {
                AddHandler(MediaPositionEvent, value);
            }
            remove
            {
                RemoveHandler(MediaPositionEvent, value);
            }
        }
        private void OnVideoMeidaPosition(double a)
        {
            RaiseEvent(new MediaPositionEventArgs(MediaPositionEvent, a));
        }
        private static void OnSourcePathChanged(DependencyObject a, DependencyPropertyChangedEventArgs b)
        {
            // The cast fails quietly for any other DependencyObject type, so no playback starts
            // then.
            var e = a as MediaElement;
            if (e != null)
            {
                // Assigning a different SourcePath opens and starts the new media straight away.
                e.Play();
            }
        }

        public WriteableBitmap VideoBitmap
        {
            get
            {
                return writeableBitmap;
            }
        }
        public MediaElement()
        {
            this.player = new AVPlayer();
            this.player.MediaOpened += OnMediaOpened;
            this.player.MediaCompleted += OnMediaCompleted;
            this.player.ReceiveBuffer += OnVideoFrame;
            this.player.MediaPosition += OnTimeSpan;
            this.Loaded += (sender, e) =>
            {
                // The bitmap is created only after Loaded, when layout has given ActualWidth and
                // ActualHeight values; OnVideoFrame writes into this bitmap.
                this.IntializeWriteableBitmap();
            };
        }

        private void IntializeWriteableBitmap()
        {
            // At 96 DPI, one pixel equals one device-independent unit, so a 640 by 360 control
            // gives a 640 by 360 pixel bitmap.
            this.writeableBitmap = new WriteableBitmap((int)this.ActualWidth, (int)this.ActualHeight, 96d, 96d, PixelFormats.Bgra32, null);
        }

        public void Play()
        {
            // MediaType is read at this moment, so set it before SourcePath or before calling
            // Play.
            player.Open(SourcePath, MediaType);
            player.Start();
        }

        public void Pause(bool isPause)
        {
            player.Pause(isPause);
        }

        public void Stop()
        {
            player.Stop();
        }

        public void SetProgress(ulong time, Action afterAction)
        {
            // afterAction is passed on unchanged, and the player decides when to call it.
            player.SetProgress(time,afterAction);
        }

        private void OnMediaOpened(bool isSuccess)
        {
            // Copying the player's path back keeps SourcePath in sync with it; if the value is
            // unchanged, WPF does not raise OnSourcePathChanged.
            this.SourcePath = player.SourcePath;
            // Only a failed open raises MediaOpened here, so listeners see PlayerType.Error; a
            // successful open raises nothing.
            if (!isSuccess)
            {
                this.OnMediaOpenedEvent(isSuccess);
            }
        }

        private void OnTimeSpan(ulong a)
        {
            // The ulong division truncates before the result is stored as a double; for example,
            // 25,000 becomes 2, not 2.5.
            this.Position = a / 10000;
        }

        private void OnMediaCompleted()
        {
            this.OnMediaCompletedEvent();
        }

        private void OnVideoFrame(byte[] a)
        {
            if (this.bitmapDirty != 0)
            {
                this.bitmapDirty = 0;
                this.writeableBitmap = new WriteableBitmap((int)this.ActualWidth, (int)this.ActualHeight, 96d, 96d, PixelFormats.Bgra32, null);
            }
            // The stride is width times 4 because Bgra32 uses 4 bytes per pixel; for example, a
            // width of 640 gives 2560, so the buffer must hold at least 2560 times the height in
            // bytes.
            this.writeableBitmap.WritePixels(new Int32Rect(0, 0, (int)this.writeableBitmap.Width, (int)this.writeableBitmap.Height), a, (int)(this.writeableBitmap.Width * 4), 0);
            // The same bitmap instance is assigned again for each frame, so the Image keeps
            // showing the latest pixels.
            this.Source = this.writeableBitmap;
        }

        public void MediaDispose()
        {
            // Because the player field is set to null below, a second call to MediaDispose does
            // nothing.
            if (this.player != null)
            {
                // The callbacks are detached before the player is disposed, so it can no longer
                // reach this control.
                this.player.MediaOpened -= OnMediaOpened;
                this.player.MediaCompleted -= OnMediaCompleted;
                this.player.ReceiveBuffer -= OnVideoFrame;
                this.player.MediaPosition -= OnTimeSpan;
                this.player.AVDispatcherDispose();
                this.player = null;
                this.PlayState = PlayState.Stopped;
                // Clearing Source removes the last frame from the screen, and PlayState goes back
                // to its Stopped default.
                this.Source = null;
            }
        }
    }
}
