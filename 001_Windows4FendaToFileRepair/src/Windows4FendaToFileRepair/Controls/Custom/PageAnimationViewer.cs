/*
 * Shows a still image and two video players from its template, cross-fading between a hover video
 * and a leave video as the pointer enters and leaves the control. When the template is applied,
 * the parts are looked up, the video paths are pushed into the players, and after a short pause an
 * initial fade shows the leave video or the image. Only after that fade does the control hook
 * pointer events, which flip IsPageOver. That change restarts the matching video and fades it in.
 * Each player's MediaOpened also waits, then re-checks IsPageOver before playing.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using TS.Extensions;
using CYSAREX.Media;

namespace Windows4FendaToFileRepair.Controls.Custom
{
    public partial class PageAnimationViewer : ContentControl {

        #region private properties

        /// <summary>
        /// Template parts set in OnApplyTemplate; they stay null until the template is applied,
        /// which the path callback checks before using them.
        /// </summary>
        private CYSAREX.Media.MediaElement mouseOverElement;
        private CYSAREX.Media.MediaElement mouseLeaveElement;
        private Image mouseLeaveImage;
        private bool isLoaded;

        #endregion

        #region public properties

        public static readonly DependencyProperty ImageSourceProperty = DependencyProperty.Register("ImageSource", typeof(ImageSource), typeof(PageAnimationViewer));
        public ImageSource ImageSource { get { return (ImageSource)base.GetValue(ImageSourceProperty); } set { base.SetValue(ImageSourceProperty, value); } }

        /// <summary>
        /// Both path properties share one callback, which rewrites both player sources whenever
        /// either path changes.
        /// </summary>
        public static readonly DependencyProperty MouseOverVideoPathProperty = DependencyProperty.Register("MouseOverVideoPath", typeof(String), typeof(PageAnimationViewer), new PropertyMetadata(String.Empty, MouseVideoPathChanged));
        public String MouseOverVideoPath { get => (string)GetValue(MouseOverVideoPathProperty); set => SetValue(MouseOverVideoPathProperty, value); }

        public static readonly DependencyProperty MouseLeaveVideoPathProperty = DependencyProperty.Register("MouseLeaveVideoPath",typeof(String),typeof(PageAnimationViewer),new PropertyMetadata(String.Empty, MouseVideoPathChanged));
        public String MouseLeaveVideoPath { get => (string)GetValue(MouseLeaveVideoPathProperty); set => SetValue(MouseLeaveVideoPathProperty, value); }

        /// <summary>
        /// The change callback runs only when the value actually differs, so repeated enter events
        /// don't restart the hover video.
        /// </summary>
        public static readonly DependencyProperty IsPageOverProperty = DependencyProperty.Register("IsPageOver",typeof(bool),typeof(PageAnimationViewer), new PropertyMetadata(false, PageOverChanged));
        public bool IsPageOver { get => (bool)GetValue(IsPageOverProperty); set => SetValue(IsPageOverProperty, value); }

        public static readonly DependencyProperty ImageMarginProperty = DependencyProperty.Register("ImageMargin", typeof(Thickness), typeof(PageAnimationViewer), new PropertyMetadata(new Thickness(0)));
        public Thickness ImageMargin { get => (Thickness)GetValue(ImageMarginProperty); set => SetValue(ImageMarginProperty, value); }

        public static readonly DependencyProperty VideoMarginProperty = DependencyProperty.Register("VideoMargin",typeof(Thickness),typeof(PageAnimationViewer), new PropertyMetadata(new Thickness(0)));
        public Thickness VideoMargin { get => (Thickness)GetValue(VideoMarginProperty); set => SetValue(VideoMarginProperty, value); }

        /// <summary>
        /// Width follows this value through the callback; since callbacks fire only on change, the
        /// default of 0 never touches Width.
        /// </summary>
        public static readonly DependencyProperty VideoWidthProperty = DependencyProperty.Register("VideoWidth", typeof(double), typeof(PageAnimationViewer), new PropertyMetadata(0.0, VideoWidthChanged));
        public double VideoWidth { get => (double)GetValue(VideoWidthProperty); set => SetValue(VideoWidthProperty, value); }

        #endregion

        #region public

        /// <summary>
        /// Points the default style key at this type so that the themed template carrying the named
        /// parts is used.
        /// </summary>
        static PageAnimationViewer() {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(PageAnimationViewer), new FrameworkPropertyMetadata(typeof(PageAnimationViewer)));
        }

        public override void OnApplyTemplate() {
            base.OnApplyTemplate();
            // The template must contain all three named parts with these types: a missing part
            // leaves null and the event hookups below throw, and a part of the wrong type makes
            // the cast throw.
            mouseOverElement = (CYSAREX.Media.MediaElement)Template.FindName("mouseOverElement", this);
            mouseLeaveElement = (CYSAREX.Media.MediaElement)Template.FindName("mouseLeaveElement", this);
            mouseLeaveImage = (Image)Template.FindName("mouseLeaveImage", this);
            mouseOverElement.MediaOpened += MouseOverElement_MediaOpened;
            mouseLeaveElement.MediaOpened += MouseLeaveElement_MediaOpened;
            mouseOverElement.MediaCompleted += MouseOverElement_MediaEnded;
            mouseLeaveElement.MediaCompleted += MouseLeaveElement_MediaEnded;
            // Path values set before the template existed were skipped by the null check in the
            // callback, so they are applied here by calling it directly.
            MouseVideoPathChanged(this, default);
            // Runs the initial fade. The continuation is scheduled on the UI thread's context
            // because it starts animations and attaches event handlers.
            var task = ChangeState();
            Task.WhenAll(task).ContinueWith((t) => {
                (Color.FromRgb(0xf0, 0x33, 0x33)).CreateColorAnimation(0.5, "InnerBackground", LinearGradientBrush.GradientStopsProperty, this, 2).Begin(this, true);
                (Color.FromRgb(0xfc, 0xc7, 0xc4)).CreateColorAnimation(0.5, "OuterBackground", LinearGradientBrush.GradientStopsProperty, this, 2).Begin(this, true);
                // Pointer handlers are attached only after the initial fade, so hovering earlier
                // doesn't change IsPageOver; leaving sets it back to false, which plays the leave
                // video.
                MouseEnter += delegate {
                    IsPageOver = true;
                };
                MouseLeave += delegate {
                    IsPageOver = false;
                };
            }, TaskScheduler.FromCurrentSynchronizationContext());
        }

        private async void MouseOverElement_MediaOpened(object sender, MediaOpenedEventArgs e)
        {
            // Waits before playing and then re-checks the state, so if the pointer left during the
            // pause the hover video is not started.
            await Task.Delay(800);
            if (IsPageOver)
            {
                MouseOverElementPlay();
            }
        }

        private async void MouseLeaveElement_MediaOpened(object sender, MediaOpenedEventArgs e)
        {
            // Same pause and check as the hover player, but plays only while the pointer is
            // outside.
            await Task.Delay(800);
            if (!IsPageOver)
            {
                MouseLeaveElementPlay();
            }
        }

        private void MouseOverElement_MediaEnded(object sender, RoutedEventArgs e)
        {
        }

        private void MouseLeaveElement_MediaEnded(object sender, RoutedEventArgs e)
        {
        }

        #endregion

        #region private

        private static void PageOverChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var uc = d as PageAnimationViewer;
            if (uc == null) return;
            if ((bool)e.NewValue)
            {
                uc.MouseOverElementPlay();
            }
            else
            {
                uc.MouseLeaveElementPlay();
            }
        }

        private static void VideoWidthChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var uc = d as PageAnimationViewer;
            if (uc == null) return;
            uc.Width = (double)e.NewValue;
        }

        private async Task ChangeState()
        {
            // After a 500 ms pause, the leave video fades in over one second; with both sources
            // set, the leave player goes to 1, the hover player to 0 and the image to 0.
            await Task.Delay(500);
            CreateVideoAnimation(1,1, mouseLeaveElement, ref mouseLeaveImage).Begin();
            // If the pointer is already over the control, a half-second animation then targets the
            // hover player at 0, with the leave player and the image at 1.
            if (IsPageOver)
            {
                CreateVideoAnimation(0.5, 0, mouseOverElement, ref mouseLeaveImage).Begin();
            }
        }

        private static void MouseVideoPathChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is PageAnimationViewer uc && uc.mouseOverElement != null)
            {
                // A null or empty path clears the source instead of building a Uri; both relative
                // and absolute paths are accepted.
                uc.mouseOverElement.Source = string.IsNullOrEmpty(uc.MouseOverVideoPath) ? null : new Uri(uc.MouseOverVideoPath, UriKind.RelativeOrAbsolute);
                uc.mouseLeaveElement.Source = string.IsNullOrEmpty(uc.MouseLeaveVideoPath) ? null : new Uri(uc.MouseLeaveVideoPath, UriKind.RelativeOrAbsolute);
            }
        }

        /// <summary>
        /// Fades the video to the opacity given and the other video to the opposite;
        /// a player without a source stays hidden and the still image shows.
        /// </summary>
        private Storyboard CreateVideoAnimation(double seconds, double opacity, CYSAREX.Media.MediaElement element, ref Image image)
        {
            var storyboard = new Storyboard();
            // The other player always receives the complementary opacity, so the two videos
            // cross-fade.
            var other = element == mouseOverElement ? mouseLeaveElement : mouseOverElement;
            // Trace for opacity 1 on the leave player when it has no source: the leave player goes
            // to 0, the hover player gets 1 - 1 = 0, and the image goes to 1.
            foreach (var (target, to) in new (UIElement, double)[] { (element, element.AVMediaElement.Source == null ? 0 : opacity), (other, other.AVMediaElement.Source == null ? 0 : 1 - opacity), (image, element.AVMediaElement.Source == null ? 1 : 1 - opacity) })
            {
                // No From value is set, so each animation starts from the current opacity, and a
                // storyboard begun later replaces this one mid-fade.
                var animation = new DoubleAnimation(to, TimeSpan.FromSeconds(seconds));
                Storyboard.SetTarget(animation, target);
                Storyboard.SetTargetProperty(animation, new PropertyPath(OpacityProperty));
                storyboard.Children.Add(animation);
            }
            return storyboard;
        }

        private void MouseOverElementPlay()
        {
            if (mouseOverElement.AVMediaElement.Source != null)
            {
                // Rewinds to the start so every hover replays the clip from the beginning; with no
                // source nothing happens and the current fade stays in place.
                mouseOverElement.AVMediaElement.Position = TimeSpan.Zero;
                ControlHelper.IsPlaying = true;
                mouseOverElement.AVMediaElement.Play();
                CreateVideoAnimation(1, 1, mouseOverElement, ref mouseLeaveImage).Begin();
            }
        }

        private void MouseLeaveElementPlay()
        {
            if (mouseLeaveElement.AVMediaElement.Source != null)
            {
                mouseLeaveElement.AVMediaElement.Position = TimeSpan.Zero;
                // Same steps as the hover player: rewind, mark playing, play, then fade this
                // player to 1 and the hover player and the image to 0.
                ControlHelper.IsPlaying = true;
                mouseLeaveElement.AVMediaElement.Play();
                CreateVideoAnimation(1, 1, mouseLeaveElement, ref mouseLeaveImage).Begin();
            }
        }

        #endregion
    }
}
