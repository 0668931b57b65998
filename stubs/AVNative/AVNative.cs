// Stand-in for the native audio/video decoder AVNative: it opens an existing file and
// takes the player's commands, but decodes no stream, so playback reaches its end at once.
using System.IO;

namespace Windows4FendaToFileRepair.Helper
{
    /// <summary>
    /// Command sent to the decoder's channel.
    /// </summary>
    public struct AVCmd
    {
        public byte EventType;
        public int Width;
        public int Height;
        public int SharedHandle;
    }

    /// <summary>
    /// Audio (WAVEFORMATEX) and video (BITMAPINFOHEADER) fields of a stream format.
    /// </summary>
    public struct AVFormat
    {
        public uint nChannels;
        public uint dwSamplesPerSec;
        public uint wBitsPerSample;
        public uint nWidth;
        public uint nHeight;
        public uint dwSizeImage;
    }

    public enum SHARED_MEM_AUDIO_TEXTURE_RESOURCE_INDEX
    {
        AV_TEXTURE_RESOURCE_AUDIO,
        AV_TEXTURE_RESOURCE_VIDEO
    }

    public enum EAVChannelEvent
    {
        SHARED_MEM_RESET,
        SHARED_MEM_START,
        SHARED_MEM_SET_PAUSE,
        SHARED_MEM_STOP,
        SHARED_MEM_SET_AUDIO_VOLUME,
        SHARED_MEM_SET_PROGRESS
    }

    public enum SHARED_MEM_EVENT_TYPE
    {
        SHARED_MEM_EVENT_RESET_AUDIO,
        SHARED_MEM_EVENT_RESET_VIDEO
    }

    public static class AVNative
    {
        private static string _path;

        public static bool Open(string path, byte type)
        {
            _path = File.Exists(path) ? path : null;
            return _path != null;
        }

        /// <summary>
        /// No stream is decoded, so no duration, property or format is known.
        /// </summary>
        public static bool GetStreamDura(out ulong duration)
        {
            duration = 0;
            return false;
        }

        /// <summary>
        /// Current playback position: no stream is decoded, so it stays at the start.
        /// </summary>
        public static bool GetStreamPos(out ulong position)
        {
            position = 0;
            return _path != null;
        }

        public static bool GetSteamProp(int property, out long value)
        {
            value = 0;
            return false;
        }

        public static bool GetFormat(int index, out AVFormat format)
        {
            format = default;
            return false;
        }

        public static bool Start() => _path != null;

        public static bool Pause(int pause) => _path != null;

        public static bool Stop() => _path != null;

        public static bool SetVolume(double volume) => _path != null;

        public static bool SetProgress(ulong time) => _path != null;

        public static bool SendCmd(byte channelEvent, AVCmd cmd) => _path != null;

        /// <summary>
        /// Gives the next decoded frame; false at the end of the stream.
        /// </summary>
        public static bool ReadFrame(out byte[] frame)
        {
            frame = null;
            return false;
        }

        public static void Close()
        {
            _path = null;
        }
    }
}
