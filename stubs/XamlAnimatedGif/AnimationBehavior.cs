// Stand-in for XamlAnimatedGif's AnimationBehavior: attached properties that play a GIF in an Image,
// with WPF's own GIF decoder and a key-frame animation of the Image's source.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;

namespace XamlAnimatedGif
{
    public delegate void AnimationErrorEventHandler(DependencyObject d, AnimationErrorEventArgs e);

    public class AnimationErrorEventArgs : RoutedEventArgs
    {
        public AnimationErrorEventArgs(object source, Exception exception) : base(AnimationBehavior.ErrorEvent, source)
        {
            Exception = exception;
        }

        public Exception Exception { get; }
    }

    public static class AnimationBehavior
    {
        public static readonly DependencyProperty SourceUriProperty = DependencyProperty.RegisterAttached(
            "SourceUri", typeof(Uri), typeof(AnimationBehavior), new PropertyMetadata(null, OnSourceChanged));

        public static readonly DependencyProperty RepeatBehaviorProperty = DependencyProperty.RegisterAttached(
            "RepeatBehavior", typeof(RepeatBehavior), typeof(AnimationBehavior), new PropertyMetadata(RepeatBehavior.Forever, OnSourceChanged));

        public static readonly RoutedEvent AnimationCompletedEvent = EventManager.RegisterRoutedEvent(
            "AnimationCompleted", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(AnimationBehavior));

        public static readonly RoutedEvent ErrorEvent = EventManager.RegisterRoutedEvent(
            "Error", RoutingStrategy.Bubble, typeof(AnimationErrorEventHandler), typeof(AnimationBehavior));

        public static Uri GetSourceUri(Image image) => (Uri)image.GetValue(SourceUriProperty);

        public static void SetSourceUri(Image image, Uri value) => image.SetValue(SourceUriProperty, value);

        public static RepeatBehavior GetRepeatBehavior(DependencyObject obj) => (RepeatBehavior)obj.GetValue(RepeatBehaviorProperty);

        public static void SetRepeatBehavior(DependencyObject obj, RepeatBehavior value) => obj.SetValue(RepeatBehaviorProperty, value);

        public static void AddAnimationCompletedHandler(DependencyObject d, RoutedEventHandler handler) => (d as UIElement)?.AddHandler(AnimationCompletedEvent, handler);

        public static void RemoveAnimationCompletedHandler(DependencyObject d, RoutedEventHandler handler) => (d as UIElement)?.RemoveHandler(AnimationCompletedEvent, handler);

        public static void AddErrorHandler(DependencyObject d, AnimationErrorEventHandler handler) => (d as UIElement)?.AddHandler(ErrorEvent, handler);

        public static void RemoveErrorHandler(DependencyObject d, AnimationErrorEventHandler handler) => (d as UIElement)?.RemoveHandler(ErrorEvent, handler);

        private static void OnSourceChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is not Image image)
            {
                return;
            }
            image.BeginAnimation(Image.SourceProperty, null);
            Uri uri = GetSourceUri(image);
            if (uri == null)
            {
                return;
            }
            try
            {
                var decoder = BitmapDecoder.Create(uri, BitmapCreateOptions.None, BitmapCacheOption.OnLoad);
                var animation = new ObjectAnimationUsingKeyFrames { RepeatBehavior = GetRepeatBehavior(image) };
                TimeSpan time = TimeSpan.Zero;
                foreach (BitmapFrame frame in decoder.Frames)
                {
                    animation.KeyFrames.Add(new DiscreteObjectKeyFrame(frame, KeyTime.FromTimeSpan(time)));
                    time += FrameDelay(frame);
                }
                animation.Duration = time;
                animation.Completed += (s, args) => image.RaiseEvent(new RoutedEventArgs(AnimationCompletedEvent, image));
                image.Source = decoder.Frames[0];
                image.BeginAnimation(Image.SourceProperty, animation);
            }
            catch (Exception ex)
            {
                image.RaiseEvent(new AnimationErrorEventArgs(image, ex));
            }
        }

        private static TimeSpan FrameDelay(BitmapFrame frame)
        {
            // GIF frame delay in hundredths of a second; browsers treat 0 as 100 ms.
            object delay = (frame.Metadata as BitmapMetadata)?.GetQuery("/grctlext/Delay");
            int hundredths = delay is ushort value && value > 0 ? value : 10;
            return TimeSpan.FromMilliseconds(hundredths * 10);
        }
    }
}
