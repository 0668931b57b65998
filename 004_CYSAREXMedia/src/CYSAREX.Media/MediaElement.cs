using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace CYSAREX.Media
{
    /// <summary>
    /// Player control: plays its media through WPF's own MediaElement.
    /// </summary>
    public class MediaElement : UserControl
    {
        public static readonly DependencyProperty SourceProperty = DependencyProperty.Register(nameof(Source), typeof(Uri), typeof(MediaElement), new PropertyMetadata(null, OnSourceChanged));
        public static readonly DependencyProperty IsPlayProperty = DependencyProperty.Register(nameof(IsPlay), typeof(bool), typeof(MediaElement), new PropertyMetadata(false, OnIsPlayChanged));
        public static readonly DependencyProperty IsLoopProperty = DependencyProperty.Register(nameof(IsLoop), typeof(bool), typeof(MediaElement), new PropertyMetadata(false));
        public static readonly DependencyProperty VolumeProperty = DependencyProperty.Register(nameof(Volume), typeof(double), typeof(MediaElement), new PropertyMetadata(0.5, OnVolumeChanged));
        public static readonly DependencyProperty FilterStateProperty = DependencyProperty.Register(nameof(FilterState), typeof(FilterState), typeof(MediaElement), new PropertyMetadata(FilterState.BlackToRegular, OnFilterStateChanged));

        public static readonly RoutedEvent MediaOpenedEvent = EventManager.RegisterRoutedEvent(nameof(MediaOpened), RoutingStrategy.Bubble, typeof(MediaOpenedEventHandler), typeof(MediaElement));
        public static readonly RoutedEvent MediaCompletedEvent = EventManager.RegisterRoutedEvent(nameof(MediaCompleted), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(MediaElement));
        public static readonly RoutedEvent MediaOpenFailedEvent = EventManager.RegisterRoutedEvent(nameof(MediaOpenFailed), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(MediaElement));

        private PlayState _currentPlayState = PlayState.Stop;

        public MediaElement()
        {
            AVMediaElement = new System.Windows.Controls.MediaElement { LoadedBehavior = MediaState.Manual, UnloadedBehavior = MediaState.Manual, Volume = Volume };
            AVMediaElement.MediaOpened += OnAVMediaOpened;
            AVMediaElement.MediaEnded += OnAVMediaEnded;
            AVMediaElement.MediaFailed += (s, e) => RaiseEvent(new RoutedEventArgs(MediaOpenFailedEvent, this));
            Content = AVMediaElement;
        }

        /// <summary>
        /// The WPF player that does the playing.
        /// </summary>
        public System.Windows.Controls.MediaElement AVMediaElement { get; }

        public Uri Source
        {
            get => (Uri)GetValue(SourceProperty);
            set => SetValue(SourceProperty, value);
        }

        public bool IsPlay
        {
            get => (bool)GetValue(IsPlayProperty);
            set => SetValue(IsPlayProperty, value);
        }

        public bool IsLoop
        {
            get => (bool)GetValue(IsLoopProperty);
            set => SetValue(IsLoopProperty, value);
        }

        public double Volume
        {
            get => (double)GetValue(VolumeProperty);
            set => SetValue(VolumeProperty, value);
        }

        public FilterState FilterState
        {
            get => (FilterState)GetValue(FilterStateProperty);
            set => SetValue(FilterStateProperty, value);
        }

        /// <summary>
        /// Set from any thread; the source is opened on the control's thread.
        /// </summary>
        public MediaSource MediaSource
        {
            set => Dispatcher.Invoke(() => Source = value == null ? null : new Uri(value.Path));
        }

        /// <summary>
        /// Set from any thread; Play, Pause and Stop are handed to the player.
        /// </summary>
        public PlayState CurrentPlayState
        {
            get => _currentPlayState;
            set
            {
                _currentPlayState = value;
                Dispatcher.Invoke(ApplyPlayState);
            }
        }

        /// <summary>
        /// When set, Play resumes where the media was paused instead of starting over.
        /// </summary>
        public bool MediaStateIsPause { get; set; }

        /// <summary>
        /// True once the media has been opened and shown.
        /// </summary>
        public bool HasDisplayed { get; private set; }

        public TimeSpan NaturalDuration => AVMediaElement.NaturalDuration.HasTimeSpan ? AVMediaElement.NaturalDuration.TimeSpan : TimeSpan.Zero;

        public TimeSpan Position
        {
            get => AVMediaElement.Position;
            set => AVMediaElement.Position = value;
        }

        public event MediaOpenedEventHandler MediaOpened
        {
            add => AddHandler(MediaOpenedEvent, value);
            remove => RemoveHandler(MediaOpenedEvent, value);
        }

        public event RoutedEventHandler MediaCompleted
        {
            add => AddHandler(MediaCompletedEvent, value);
            remove => RemoveHandler(MediaCompletedEvent, value);
        }

        public event RoutedEventHandler MediaOpenFailed
        {
            add => AddHandler(MediaOpenFailedEvent, value);
            remove => RemoveHandler(MediaOpenFailedEvent, value);
        }

        public void Pause()
        {
            MediaStateIsPause = true;
            CurrentPlayState = PlayState.Pause;
        }

        /// <summary>
        /// Stops and goes back to the start.
        /// </summary>
        public void Reset()
        {
            MediaStateIsPause = false;
            Dispatcher.Invoke(() =>
            {
                _currentPlayState = PlayState.Stop;
                AVMediaElement.Stop();
                SetCurrentValue(IsPlayProperty, false);
            });
        }

        private void ApplyPlayState()
        {
            switch (_currentPlayState)
            {
                case PlayState.Play:
                    if (!MediaStateIsPause)
                    {
                        AVMediaElement.Position = TimeSpan.Zero;
                    }
                    MediaStateIsPause = false;
                    AVMediaElement.Play();
                    break;
                case PlayState.Pause:
                    AVMediaElement.Pause();
                    break;
                case PlayState.Stop:
                    AVMediaElement.Stop();
                    break;
            }
        }

        private void ApplyFilter()
        {
            bool toBlack = FilterState == FilterState.RegularToBlack;
            AVMediaElement.BeginAnimation(OpacityProperty, new DoubleAnimation(toBlack ? 1 : 0, toBlack ? 0 : 1, TimeSpan.FromSeconds(0.5)));
        }

        private void OnAVMediaOpened(object sender, RoutedEventArgs e)
        {
            HasDisplayed = true;
            ApplyFilter();
            RaiseEvent(new MediaOpenedEventArgs(MediaOpenedEvent, PlayerType.NoPlay, (byte)(AVMediaElement.HasVideo ? 1 : 0)) { Duration = NaturalDuration });
        }

        private void OnAVMediaEnded(object sender, RoutedEventArgs e)
        {
            if (IsLoop)
            {
                AVMediaElement.Position = TimeSpan.Zero;
                AVMediaElement.Play();
                return;
            }
            CurrentPlayState = PlayState.Stop;
            SetCurrentValue(IsPlayProperty, false);
            RaiseEvent(new RoutedEventArgs(MediaCompletedEvent, this));
        }

        private static void OnSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var media = (MediaElement)d;
            media.HasDisplayed = false;
            media.AVMediaElement.Source = (Uri)e.NewValue;
            if (media._currentPlayState == PlayState.Play)
            {
                media.ApplyPlayState();
            }
        }

        private static void OnIsPlayChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((MediaElement)d).CurrentPlayState = (bool)e.NewValue ? PlayState.Play : PlayState.Stop;
        }

        private static void OnVolumeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((MediaElement)d).AVMediaElement.Volume = (double)e.NewValue;
        }

        private static void OnFilterStateChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var media = (MediaElement)d;
            if (media.HasDisplayed)
            {
                media.ApplyFilter();
            }
        }
    }
}
