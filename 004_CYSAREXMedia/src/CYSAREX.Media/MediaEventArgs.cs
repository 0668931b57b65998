using System;
using System.Windows;

namespace CYSAREX.Media
{
    public delegate void MediaOpenedEventHandler(object sender, MediaOpenedEventArgs e);

    public delegate void MediaPositionEventHandler(object sender, MediaPositionEventArgs e);

    public class MediaOpenedEventArgs : RoutedEventArgs
    {
        public MediaOpenedEventArgs(RoutedEvent routedEvent, PlayerType playerType, byte mediaType) : base(routedEvent)
        {
            PlayerType = playerType;
            MediaType = mediaType;
        }

        public PlayerType PlayerType { get; }

        /// <summary>
        /// 0: audio, 1: video.
        /// </summary>
        public byte MediaType { get; }

        public TimeSpan Duration { get; set; }
    }

    public class MediaPositionEventArgs : RoutedEventArgs
    {
        public MediaPositionEventArgs(RoutedEvent routedEvent, double position) : base(routedEvent)
        {
            Position = position;
        }

        public double Position { get; }
    }
}
