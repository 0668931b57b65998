/*
 * Opens a media file through the native decoder, records its duration and size, and sends reset
 * commands carrying the audio and video formats to the shared-memory channel before starting a
 * background thread that pulls decoded frames. That thread raises ReceiveBuffer for each frame,
 * MediaPosition about every 100 ms, and MediaCompleted once when ReadFrame reports the end. Start,
 * Pause, Stop, SetVolume and SetProgress try the direct native call first and queue an equivalent
 * channel command through BeginInvoke only when that call returns false. Disposal closes the
 * decoder, joins the play thread, then disposes the base dispatcher.
 */
using System;
using System.Diagnostics;
using System.Threading;

namespace Windows4FendaToFileRepair.Helper
{
    /// <summary>
    /// Audio & Video play method.
    /// </summary>
    public partial class AVPlayer : AVDispatcher
    {
        /// <summary>
        /// Buffer.
        /// </summary>
        public event Action<byte[]> ReceiveBuffer;

        /// <summary>
        /// Video Open.
        /// </summary>
        public event Action<bool> MediaOpened;

        /// <summary>
        /// Video and audio current position.
        /// </summary>
        public event Action<ulong> MediaPosition;

        /// <summary>
        /// Video and audio end of playback.
        /// </summary>
        public event Action MediaCompleted;

        /// <summary>
        /// Obtaining video duration.
        /// </summary>
        public long TotalDuration { get; private set; }

        /// <summary>
        /// Video Width.
        /// </summary>
        public int VideoWidth { get; private set; }

        /// <summary>
        /// Video Height.
        /// </summary>
        public int VideoHeight { get; private set; }

        private long _currentCounter;
        private long _frequency;
        private long _lastCounter;
        private Thread _playThread;
        private static readonly object LockObj = new object();

        /// <summary>
        /// Open video and audio.
        /// </summary>
        /// <param name="sourcePath">File path.</param>
        /// <param name="type">0:audio 1:video.</param>
        public void Open(string sourcePath, byte type)
        {
            // A null or empty path returns without raising MediaOpened, so listeners get no result
            // at all.
            if (string.IsNullOrEmpty(sourcePath))
                return;
            SourcePath = sourcePath;
            // SourcePath is already set here, so it holds the new path even when opening fails; on
            // failure MediaOpened(false) fires and no play thread starts.
            if (!AVNative.Open(sourcePath, type))
            {
                MediaOpened?.Invoke(false);
                return;
            }
            ulong totalTime;
            // Each property changes only when its query succeeds; otherwise it keeps the value
            // from an earlier Open.
            if (AVNative.GetStreamDura(out totalTime))
                TotalDuration = (long)totalTime;

            if (AVNative.GetSteamProp(VIDEOHEIGHT, out var value))
                VideoHeight = (int)value;
            if (AVNative.GetSteamProp(VIDEOWIDTH, out value))
                VideoWidth = (int)value;

            if (AVNative.GetFormat((int)SHARED_MEM_AUDIO_TEXTURE_RESOURCE_INDEX.AV_TEXTURE_RESOURCE_AUDIO, out var info))
            {
                // The generic command fields carry audio values: channel count in Width, sample
                // rate in Height, bits per sample in SharedHandle.
                Function((byte)EAVChannelEvent.SHARED_MEM_RESET,
                    new AVCmd
                    {
                        EventType = (byte)SHARED_MEM_EVENT_TYPE.SHARED_MEM_EVENT_RESET_AUDIO,
                        Width = (int)info.nChannels,
                        Height = (int)info.dwSamplesPerSec,
                        SharedHandle = (int)info.wBitsPerSample
                    });
            }

            if (AVNative.GetFormat((int)SHARED_MEM_AUDIO_TEXTURE_RESOURCE_INDEX.AV_TEXTURE_RESOURCE_VIDEO, out var videoInfo))
            {
                Function((byte)EAVChannelEvent.SHARED_MEM_RESET,
                    new AVCmd
                    {
                        EventType = (byte)SHARED_MEM_EVENT_TYPE.SHARED_MEM_EVENT_RESET_VIDEO,
                        Width = (int)videoInfo.nWidth,
                        Height = (int)videoInfo.nHeight,
                        SharedHandle = (int)(videoInfo.dwSizeImage >> 1)
                    });
            }

            // Only slots 0 and 3 of the handle array are cleared; slots 1 and 2 keep whatever they
            // held.
            TexturePtr[0] = IntPtr.Zero;
            TexturePtr[3] = IntPtr.Zero;

            // The thread is a background thread, so it does not keep the process alive, and it
            // runs at highest priority.
            _playThread = new Thread(PlayThreadProc);
            _playThread.SetApartmentState(ApartmentState.MTA);
            _playThread.IsBackground = true;
            _playThread.Priority = ThreadPriority.Highest;
            _playThread.Start();

            MediaOpened?.Invoke(true);
        }

        /// <summary>
        /// Start Play.
        /// </summary>
        public void Start()
        {
            // A true result means the native call handled it; the queued command is only a
            // fallback.
            if (AVNative.Start())
                return;
            Play(new AVCmd { EventType = (byte)EAVChannelEvent.SHARED_MEM_START });
        }

        /// <summary>
        /// Pause.
        /// </summary>
        /// <param name="isPause">true:pause false:Playing</param>
        public void Pause(bool isPause)
        {
            if (AVNative.Pause(isPause ? 1 : 0))
                return;
            Play(new AVCmd { EventType = (byte)EAVChannelEvent.SHARED_MEM_SET_PAUSE, Width = isPause ? 1 : 0 });
        }

        /// <summary>
        /// Stop.
        /// </summary>
        public void Stop()
        {
            if (AVNative.Stop())
                return;
            // Stop passes SHARED_MEM_STOP as both the channel event and the command type, the same
            // pairing Play builds from EventType.
            Function((byte)EAVChannelEvent.SHARED_MEM_STOP, new AVCmd { EventType = (byte)EAVChannelEvent.SHARED_MEM_STOP });
        }

        /// <summary>
        ///  Set volume.
        /// </summary>
        /// <param name="value">volume == (volume / 5.0) * 100.0 / 20.0</param>
        public void SetVolume(uint value)
        {
            double dVolume = 0;
            if (value != 0)
            {
                dVolume = value;
                // The formula returns the input unchanged, e.g. 50 / 5 = 10, * 100 = 1000, / 20 =
                // 50; the fallback command sends the raw uint instead.
                dVolume = (dVolume / 5.0) * 100.0 / 20.0;
            }
            if (AVNative.SetVolume(dVolume))
                return;
            Play(new AVCmd
            {
                EventType = (byte)EAVChannelEvent.SHARED_MEM_SET_AUDIO_VOLUME,
                Width = (int)value,
                Height = 0
            });
        }

        /// <summary>
        /// Set video and audio playback position.
        /// </summary>
        /// <param name="time">Position in milliseconds.</param>
        public void SetProgress(ulong time, Action afterAction)
        {
            // Milliseconds are multiplied by 20 for the native call, e.g. 1500 ms becomes 30000.
            if (!AVNative.SetProgress(time * 20000 / 1000))
            {
                Play(new AVCmd
                {
                    EventType = (byte)EAVChannelEvent.SHARED_MEM_SET_PROGRESS,
                    Width = (int)time,
                    Height = 0
                });
            }
            // afterAction runs on both paths, right after the direct call or the fallback has been
            // issued.
            afterAction?.Invoke();
        }
        /// <summary>
        /// Play thread process.
        /// </summary>
        private void PlayThreadProc()
        {
            // The stopwatch limits position reports to one about every 100 ms, whatever the frame
            // rate.
            var stopwatch = Stopwatch.StartNew();
            while (true)
            {
                // A frame read on the final call is still delivered before completion is checked.
                DecodeVideo(out var isCompleted);
                if (isCompleted)
                {
                    MediaCompleted?.Invoke();
                    // Leaving the loop ends the thread; it exits only when ReadFrame reports no
                    // frame.
                    break;
                }
                if (stopwatch.ElapsedMilliseconds >= 100)
                {
                    if (AVNative.GetStreamPos(out var position))
                        MediaPosition?.Invoke(position);
                    stopwatch.Restart();
                }
                // The 1 ms sleep keeps the loop from spinning between reads.
                Thread.Sleep(1);
            }
        }

        /// <summary>
        /// Free the resources.
        /// </summary>
        public override void AVDispatcherDispose()
        {
            // Join blocks until the play loop sees completion, which only ReadFrame returning
            // false brings about.
            AVNative.Close();
            _playThread?.Join();
            base.AVDispatcherDispose();
        }

        private const int VIDEOHEIGHT = 0;
        private const int VIDEOWIDTH = 1;

        /// <summary>
        /// Shared texture handles of the decoder.
        /// </summary>
        private readonly IntPtr[] TexturePtr = new IntPtr[4];

        /// <summary>
        /// The file last opened.
        /// </summary>
        public string SourcePath { get; private set; }

        /// <summary>
        /// Hands a command to the decoder's channel.
        /// </summary>
        private void Function(byte channelEvent, AVCmd cmd)
        {
            // The lambda captures channelEvent and cmd, and BeginInvoke hands it to the dispatcher
            // inherited from AVDispatcher.
            BeginInvoke(() => AVNative.SendCmd(channelEvent, cmd));
        }

        /// <summary>
        /// Uses the command's own EventType as the channel event.
        /// </summary>
        private void Play(AVCmd cmd)
        {
            Function(cmd.EventType, cmd);
        }

        /// <summary>
        /// Passes the next decoded frame on; completed at the end of the stream.
        /// </summary>
        private void DecodeVideo(out bool isCompleted)
        {
            // isCompleted is true exactly when ReadFrame returns false.
            isCompleted = !AVNative.ReadFrame(out var frame);
            if (frame != null)
                ReceiveBuffer?.Invoke(frame);
        }
    }
}
