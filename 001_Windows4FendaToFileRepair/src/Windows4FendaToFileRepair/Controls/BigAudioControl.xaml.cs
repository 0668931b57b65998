/*
 * A WPF user control that previews the audio or image of a FileRepair source and draws a filled
 * waveform of the preview on a Canvas. When playback is toggled on, it asks PreviewHelper and the
 * source to extract a preview into the source's temp file. It then loads that file into the Media
 * element and parses its WAV samples into Data for UpdateData to draw. The Data field is the state
 * shared between TryLoadWaveData, which writes it, and UpdateData, which reads it, so loading must
 * finish before drawing. Changing Source or IsRegistered redraws the waveform on a background
 * task. Volume follows the slider only while Media is playing.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using System.Windows.Threading;
using CYSAREX.Media;
using Windows4FendaToFileRepair.Models;
using Windows4FendaToFileRepair.Models.RepairAndPreview;
using Timer = System.Timers.Timer;
using Path = System.Windows.Shapes.Path;

namespace Windows4FendaToFileRepair.Controls
{
    /// <summary>
    /// BigAudioControl.xaml 的交互逻辑
    /// </summary>
    public partial class BigAudioControl : UserControl
    {
        #region 命名_类文件
        /// <summary>
        /// Looked up from the XAML resources in the constructor, and stopped with this control as
        /// the scope whenever playback is stopped, completes or is locked.
        /// </summary>
        private Storyboard Play1Animation { get; }
        private Storyboard Play2Animation { get; }
        #endregion

        #region 数据
        private readonly Random _random = new Random();
        /// <summary>
        /// Elapsed fires on a thread-pool thread, so its handler T_Elapsed routes every UI change
        /// through the Dispatcher.
        /// </summary>
        private readonly Timer timer = new Timer();
        /// <summary>
        /// Fifteen seconds in milliseconds. T_Elapsed and UpdateProgress compare the playback
        /// position against it, and TryLoadWaveData also uses it as the cap on chunks skipped while
        /// looking for the data chunk.
        /// </summary>
        private static readonly double MaxTime = 15 * 1000;
        /// <summary>
        /// The single waveform shape, added to Canvas once in the constructor; UpdateData only
        /// swaps its geometry.
        /// </summary>
        private readonly Path path;
        /// <summary>
        /// Waveform values, one per 256-byte block of the WAV payload, filled by TryLoadWaveData.
        /// </summary>
        private float[] data;
        /// <summary>
        /// Read together with the temp file's existence. If the temp file exists and this is false,
        /// Video_Click returns at once and PlayTb_Click just reloads the file; if it is true,
        /// PlayTb_Click extracts the preview again.
        /// </summary>
        public bool IsHasAudio = false;

        public float[] Data
        {
            get => data;
            set => data = value;
        }

        /// <summary>
        /// Defaults to null, and OnMediaCompleted does nothing while IsOpen still equals this
        /// default.
        /// </summary>
        public static readonly DependencyProperty IsOpenProperty = DependencyProperty.Register(
            nameof(IsOpen), typeof(bool?), typeof(BigAudioControl), new PropertyMetadata(null));

        public bool? IsOpen
        {
            get => (bool?) GetValue(IsOpenProperty);
            set => SetValue(IsOpenProperty, value);
        }

        /// <summary>
        /// Changes run OnPropertyChanged, which redraws the waveform from the source's temp file.
        /// </summary>
        public static readonly DependencyProperty SourceProperty = DependencyProperty.Register(
            nameof(Source), typeof(FileRepair), typeof(BigAudioControl),
            new PropertyMetadata(default(FileRepair), OnPropertyChanged));

        public FileRepair Source
        {
            get => (FileRepair) GetValue(SourceProperty);
            set
            {
                // Only assignments through this CLR setter reach this line; bindings and direct
                // SetValue calls skip it, so IsOpen can stay null for a bound Source.
                if (!IsOpen.HasValue) IsOpen = true;
                SetValue(SourceProperty, value);
            }
        }

        /// <summary>
        /// Shares the Source callback, so registering or unregistering also reloads the waveform.
        /// </summary>
        public static readonly DependencyProperty IsRegisteredProperty = DependencyProperty.Register(
            nameof(IsRegistered), typeof(bool), typeof(BigAudioControl),
            new PropertyMetadata(default(bool), OnPropertyChanged));

        public bool IsRegistered
        {
            get => (bool)GetValue(IsRegisteredProperty);
            set => SetValue(IsRegisteredProperty, value);
        }

        /// <summary>
        /// Direct routing, so only handlers attached to this control receive it.
        /// </summary>
        public static readonly RoutedEvent MediaOpenedEvent = EventManager.RegisterRoutedEvent(
            nameof(MediaOpened), RoutingStrategy.Direct, typeof(RoutedEventHandler), typeof(BigAudioControl));

        public event RoutedEventHandler MediaOpened
        {
            add => AddHandler(MediaOpenedEvent, value);
            remove => RemoveHandler(MediaOpenedEvent, value);
        }

        /// <summary>
        /// Fire-and-forget: the task is not awaited, so an exception thrown while loading the wave
        /// is not seen by the caller.
        /// </summary>
        private static void OnPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            Task.Run(async () => await ((BigAudioControl) sender).TestUpdateDataAsync());
        }

        public static readonly RoutedEvent SaveFileEvent = EventManager.RegisterRoutedEvent(
            nameof(SaveFile), RoutingStrategy.Direct, typeof(RoutedEventHandler), typeof(BigAudioControl));

        public event RoutedEventHandler SaveFile
        {
            add => AddHandler(SaveFileEvent, value);
            remove => RemoveHandler(SaveFileEvent, value);
        }

        /// <summary>
        /// Raised by OnLockClick with no extra data.
        /// </summary>
        public static readonly RoutedEvent LockClickEvent = EventManager.RegisterRoutedEvent(
            nameof(LockClick), RoutingStrategy.Direct, typeof(RoutedEventHandler), typeof(BigAudioControl));

        public event RoutedEventHandler LockClick
        {
            add => AddHandler(LockClickEvent, value);
            remove => RemoveHandler(LockClickEvent, value);
        }
        #endregion

        #region 构造函数
        public BigAudioControl()
        {
            InitializeComponent();
            // FindResource throws if a key is absent from the XAML resources, so construction
            // fails in that case.
            Play1Animation = (Storyboard)FindResource("Play1Animation");
            Play2Animation = (Storyboard)FindResource("Play2Animation");
            timer.Elapsed += T_Elapsed;
            path = new Path()
            {
                Stroke = new SolidColorBrush(Color.FromArgb(0xFF, 0x63, 0x82, 0xE5)),
                StrokeThickness = 2,
                Fill = "#6382e5".ToColorBrush(),
                StrokeLineJoin = PenLineJoin.Miter,
                SnapsToDevicePixels = true,
                UseLayoutRounding = true,
                StrokeStartLineCap = PenLineCap.Round,
                StrokeEndLineCap = PenLineCap.Round,
            };
            Media.MediaOpened += OnMediaOpened;
            Media.MediaCompleted += OnMediaCompleted;
            Canvas.Children.Add(path);
            // Clips the waveform to the slider border's current width and a fixed height of 76
            // with corners of radius 6, rebuilt on every resize.
            SliderBorder.SizeChanged += (s, e) => Canvas.Clip = new RectangleGeometry() { Rect = new Rect(new Size(SliderBorder.ActualWidth, 76)), RadiusX = 6, RadiusY = 6 };
            Slider_test.ValueChanged += Slider_ValueChanged;
        }
        #endregion

        #region 方法
        /// <summary>
        /// Toggles between Play and Stop. On Play it either regenerates the preview or reloads the
        /// existing temp file; on Stop it only halts the two storyboards.
        /// </summary>
        private void PlayTb_Click(object sender, RoutedEventArgs e)
        {
            Media.MediaStateIsPause = false;
            Media.CurrentPlayState = Media.CurrentPlayState == PlayState.Play
                ? PlayState.Stop
                : PlayState.Play;

            if (Media.CurrentPlayState == PlayState.Play)
            {
                // Three cases apply. With no temp file, the preview is extracted. With a temp file
                // and IsHasAudio true, it is extracted again. With a temp file and IsHasAudio
                // false, the else branch simply reloads it.
                if (!System.IO.File.Exists(Source.GetTempPath()) || System.IO.File.Exists(Source.GetTempPath()) && IsHasAudio == true)
                {
                    // Disabled during extraction and re-enabled only on the audio success path
                    // below.
                    Slider_test.IsEnabled = false;
                    if (PreviewHelper.IsImage(Source.FilePath))
                    {
                        // An image has no sound, so the audio toggle is cleared and locked.
                        Audio.IsChecked = false;
                        Audio.IsEnabled = false;
                        Source.StatusUpdate(RepairPreviewState.PreviewStarting);
                        Dispatcher.InvokeAsync(async () =>
                        {
                            await Source
                                .ExtractImageAsync(Source.FixType == FixType.FileRepair
                                    ? new Func<string, Task>(PreviewHelper.PreviewExtractImageOnlyAndHaveCheckThumbAsync)
                                    : PreviewHelper.PreviewExtractImageOnlyAndHaveCheckThumbAsync);

                            Source.StatusUpdate(RepairPreviewState.PreviewFinish);
                            Source.RefreshToUI(true);
                            Media.MediaSource = new MediaSource(Source.GetTempPath());
                            Media.CurrentPlayState = PlayState.Play;
                        });
                    }
                    // A separate if rather than else-if, so a path that PreviewHelper reports as
                    // both image and audio runs both branches.
                    if (PreviewHelper.IsAudio(Source.FilePath))
                    {
                        Audio.IsEnabled = false;
                        Source.StatusUpdate(RepairPreviewState.PreviewStarting);
                        Task task = null;
                        // The lambda runs on the dispatcher, so code after each await resumes on
                        // the UI thread. Unwrap turns the DispatcherOperation result into the
                        // inner task.
                        task = Dispatcher.InvokeAsync(async () =>
                        {
                            if (Source.FixType == FixType.FileRepair)
                            {
                                // For file repair, files PreviewHelper calls IsOugeWav get only
                                // the 10 s to 10.1 s slice written to the temp path; other audio
                                // goes through PreviewReadAudio2ThumbAsync.
                                if (PreviewHelper.IsOugeWav(Source.FilePath))
                                {
                                    await Source
                                        .ExtractVideoAsync(path: Source.FilePath, startSeconds: 10,
                                            endSeconds: 10.1,
                                            outfilePath: Source.GetTempPath());
                                }
                                else
                                {
                                    await Source.ExtractVideoAsync(PreviewHelper.PreviewReadAudio2ThumbAsync);
                                }
                            }
                            else
                            {
                                // Any other fix type converts the whole file into the temp path.
                                await PreviewHelper.PreviewReadAllAudio2Thumb(Source.FilePath, Source.GetTempPath());
                            }
                            Source.StatusUpdate(RepairPreviewState.PreviewFinish);
                            Source.RefreshToUI(true);
                            // Order matters here. The existence check comes first because
                            // File.OpenRead in TryLoadWaveData throws on a missing file. The Stop
                            // check drops the result if the user stopped during extraction.
                            // TryLoadWaveData must fill Data before UpdateData reads it.
                            if (File.Exists(Source.GetTempPath()) && Media.CurrentPlayState != PlayState.Stop && TryLoadWaveData(Source.GetTempPath()))
                            {
                                await Task.Delay(1000);
                                Media.MediaSource = new MediaSource(Source.GetTempPath());
                                // Already on the dispatcher, so this only queues the toggle update
                                // at Normal priority and awaits it.
                                await Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    Audio.IsChecked = true;
                                    Audio.IsEnabled = true;
                                }), DispatcherPriority.Normal);
                                await Task.Delay(800);
                                Slider_test.IsEnabled = true;
                                Media.CurrentPlayState = PlayState.Play;
                                Canvas.Visibility = Visibility.Visible;
                                path.Visibility = Visibility.Visible;
                                UpdateData(Data);
                            }
                            else
                            {
                                // The preview could not be parsed or was stopped, so the control
                                // pauses, locks the audio toggle and shows the theme's no-audio
                                // image.
                                Media.CurrentPlayState = PlayState.Pause;
                                await Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    Audio.IsChecked = false;
                                    Audio.IsEnabled = false;
                                }), DispatcherPriority.Normal);
                                cover.Source = "HaveNoAudioImg".FindThemeRes<ImageSource>();
                            }
                        }).Task.Unwrap();
                    }
                }
                else
                {
                    // Reuses the temp file without extracting again.
                    Media.MediaSource = new MediaSource(Source.GetTempPath());
                }
            }
            else
            {
                Play1Animation.Stop(this);
                Play2Animation.Stop(this);
            }
        }

        /// <summary>
        /// Clicking the cover sets the state before queueing PlayTb_Click. By the assignments
        /// alone, Play becomes Stop and any other state becomes Loading. In both cases the queued
        /// PlayTb_Click, seeing a state other than Play, then sets Play.
        /// </summary>
        private void Video_Click(object sender, MouseButtonEventArgs e)
        {
            try
            {
                IsRegisteredTip.Visibility = Visibility.Collapsed;
                if (System.IO.File.Exists(Source.GetTempPath()) && System.IO.File.Exists(Source.GetTempPath()) && IsHasAudio == false)
                    return;
                if (string.IsNullOrEmpty(Source.FilePath) || !File.Exists(Source.FilePath))
                    return;
                Media.MediaStateIsPause = false;
                Media.CurrentPlayState = Media.CurrentPlayState == PlayState.Play
                    ? PlayState.Stop
                    : PlayState.Loading;
                // While the source is checking, nothing is queued.
                if (!Source.Checking)
                    Dispatcher.BeginInvoke(new Action(() =>
                    {
                        PlayTb_Click(sender, e);
                    }), DispatcherPriority.Normal);
            }
            finally
            {
                // Runs on the early returns too, because finally executes on return.
                if (!Source.Checking)
                    GC.Collect(GC.MaxGeneration);
            }
        }

        /// <summary>
        /// Mutes unless Media is playing, PlayTb is unchecked and Audio is checked. Otherwise the
        /// slider's 0–100 value maps to volume, so 50 gives 0.5.
        /// </summary>
        private void Audio_Click(object sender, MouseButtonEventArgs e)
        {
            if (Media.CurrentPlayState != PlayState.Play || PlayTb.IsChecked == true || !Audio.IsChecked == true)
            {
                Media.Volume = 0;
            }
            else
            {
                Media.Volume = Slider_test.Value * 0.01;
            }
        }

        /// <summary>
        /// Media could not open the temp file, so the method picks a fresh unused temp path, marks
        /// the source as not previewed, saves it, and retries through Video_Click. The catch path
        /// repeats this synchronously, with GetAwaitResult and SetAsTemp.
        /// </summary>
        private async void Media_OnMediaOpenFailed(object sender, RoutedEventArgs e)
        {
            if (System.IO.File.Exists(Source.GetTempPath()))
            {
                try
                {
                    await Dispatcher.InvokeAsync(async () =>
                    {
                        Source.TempPath = await Source.TempPath.GetNonExistsFilePath();
                        Source.IsPreviewYet = false;
                        Source.UpdateToDB();
                        if (File.Exists(Source.TempPath))
                        {
                            // File.Create on an existing path truncates it to zero length, and
                            // Dispose releases the handle straight away.
                            File.Create(Source.TempPath)?.Dispose();
                        }
                        await Dispatcher.BeginInvoke(new Action(() =>
                        {
                            // Video_Click only passes e on to PlayTb_Click, which never reads it,
                            // so null is accepted.
                            Video_Click(sender, null);
                        }), DispatcherPriority.Normal);
                    }).Task.Unwrap();
                }
                catch
                {
                    var d = Source.GetTempPath().GetNonExistsFilePath().GetAwaitResult();
                    Source.TempPath = d;
                    File.Create(Source.SetAsTemp().GetTempPath())?.Dispose();
                    Video_Click(sender, null);
                }
            }
        }

        /// <summary>
        /// Contains no await, so it completes synchronously. It does the same reset as the
        /// open-failure handler but takes the temp path as an argument.
        /// </summary>
        private async Task ResetTempFileAsync(string tempPath, string filePath)
        {
            Source.SetAsTemp();
            Source.TempPath = tempPath;
            Source.IsPreviewYet = false;
            Source.UpdateToDB();
            if (File.Exists(tempPath))
            {
                File.Create(tempPath)?.Dispose();
            }
        }

        private void Slider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // At 1 or below the tooltip shows the localized Mute string; otherwise it shows the
            // value, for example "37%".
            Slider_test.ToolTip = Slider_test.Value <= 1
                ? "Mute".FindStringRes()
                : Slider_test.Value + "%";
            // Changes made while the slider is disabled, during extraction, or while paused or
            // stopped leave the volume as it is.
            if (Slider_test.IsEnabled && e.NewValue != e.OldValue)
            {
                if (Media.CurrentPlayState == PlayState.Pause || Media.CurrentPlayState == PlayState.Stop)
                {
                    return;
                }
                Media.Volume = Slider_test.Value * 0.01;
            }
        }

        private void OnLockClick(object sender, RoutedEventArgs e)
        {
            RaiseEvent(new RoutedEventArgs(LockClickEvent));
        }

        /// <summary>
        /// Skipped while IsOpen is still null. Otherwise it resets the player: it reloads the temp
        /// file so it can play again, sets the slider to 50, unchecks PlayTb, stops the animations
        /// and timer, hides MoveImage and restores the cover to uniform 210×210.
        /// </summary>
        private void OnMediaCompleted(object sender, RoutedEventArgs e)
        {
            if (Equals(IsOpenProperty.GetMetadata(typeof(BigAudioControl)).DefaultValue, IsOpen))
                return;
            Media.Reset();
            Media.CurrentPlayState = PlayState.Stop;
            Media.MediaSource = new MediaSource(Source.GetTempPath());
            Slider_test.Value = 50;
            PlayTb.IsChecked = false;
            Play1Animation.Stop(this);
            Play2Animation.Stop(this);
            MoveImage.Opacity = 0;
            timer.Stop();
            cover.Stretch = Stretch.Uniform;
            cover.MaxWidth = 210;
            cover.MaxHeight = 210;
        }

        /// <summary>
        /// Builds one closed, filled figure. It starts at the left edge at mid-height, runs a
        /// PolyBezier through the Data points with an x step of Canvas.Width / Data.Length, then
        /// returns along the midline. The geometry uses the Data field as it is when the queued
        /// action runs.
        /// </summary>
        private void UpdateData(float[] args)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                Canvas.Visibility = Visibility.Visible;
                var p = new PathGeometry();
                p.Figures.Add(new PathFigure(new Point(0, Canvas.Height * .5), new PathSegment[]
                {
                    new PolyBezierSegment(
                        Data.ToPoints(Canvas.Width / Data.Length, Canvas.Height, Canvas.Height * .2),
                        true),
                    new LineSegment(new Point(Canvas.Width, Canvas.Height * .5d), true),
                    new LineSegment(new Point(0, Canvas.Height * .5d), true),
                }, true));
                path.Data = p;
            }), DispatcherPriority.Normal);
        }


        /// <summary>
        /// Draws the wave of the source's preview file when there is one.
        /// </summary>
        private async Task TestUpdateDataAsync()
        {
            // Source is a dependency property, which can only be read on the UI thread. A null
            // Source gives a null path, and File.Exists(null) returns false, so nothing is drawn.
            var path = await Dispatcher.InvokeAsync(() => Source?.GetTempPath());
            if (File.Exists(path) && TryLoadWaveData(path))
            {
                UpdateData(Data);
            }
        }

        private void OnMediaOpened(object sender, MediaOpenedEventArgs e)
        {
            // Stored as hh:mm:ss, so 75 seconds becomes "00:01:15".
            Source.Duration = Media.NaturalDuration.ToString(@"hh\:mm\:ss");
            Total.Text = PreviewHelper.GetTimeText(e.Duration.TotalMilliseconds);
            Current.Text = PreviewHelper.GetTimeText(Media.Position.TotalMilliseconds);
        }
        #endregion

        #region accumulation
        /// <summary>
        /// Blocks the UI thread with Wait until extraction finishes. Extraction errors are
        /// swallowed, and the temp file is still loaded if it exists.
        /// </summary>
        private void LoadPreviewImage()
        {
            if (!Source.Checking)
            {
                Dispatcher.Invoke(() =>
                {
                    try
                    {
                        Source.ExtractImageAsync(PreviewHelper.PreviewExtractImageOnlyAndHaveCheckThumbAsync).Wait();
                        Source.RefreshToUI(true);
                    }
                    catch { }
                    if (File.Exists(Source.GetTempPath()))
                        Media.MediaSource = new MediaSource(Source.GetTempPath());
                });
            }
        }

        /// <summary>
        /// Below 15,000 ms of playback it shows MoveImage and a 144×144 filled cover; from then on
        /// it hides MoveImage and returns the cover to uniform 210×210.
        /// </summary>
        private void T_Elapsed(object sender, ElapsedEventArgs e)
        {
            Dispatcher.BeginInvoke(new Action(() =>
            {
                MoveImage.Opacity = Media.Position.TotalMilliseconds < MaxTime ? 1 : 0;
                cover.Stretch = Media.Position.TotalMilliseconds < MaxTime
                    ? Stretch.Fill
                    : Stretch.Uniform;
                cover.MaxWidth = Media.Position.TotalMilliseconds < MaxTime ? 144 : 210;
                cover.MaxHeight = Media.Position.TotalMilliseconds < MaxTime ? 144 : 210;
                MoveImage.Opacity = Media.Position.TotalMilliseconds < MaxTime ? 1 : 0;
                cover.Stretch = Media.Position.TotalMilliseconds < MaxTime
                    ? Stretch.Fill
                    : Stretch.Uniform;
                cover.MaxWidth = Media.Position.TotalMilliseconds < MaxTime ? 144 : 210;
                cover.MaxHeight = Media.Position.TotalMilliseconds < MaxTime ? 144 : 210;
            }), DispatcherPriority.Normal);
        }

        private void UpdateProgress()
        {
            Total.Text = PreviewHelper.GetTimeText(Media.NaturalDuration.TotalMilliseconds);
            Current.Text = PreviewHelper.GetTimeText(Media.Position.TotalMilliseconds);
            // The offset is measured from the 7.5 s midpoint and scaled by 1210 over 15 s. At 0 ms
            // the right margin is (7500 − 0) / 15000 × −1210 = −605; at 10 s it is 2500 / 15000 ×
            // 1210 ≈ 201.7; at exactly 7.5 s it is zero.
            if (Media.Position < TimeSpan.FromMilliseconds(MaxTime / 2))
                MoveImage.Margin = new Thickness(0, 0, (MaxTime / 2 - Media.Position.TotalMilliseconds) / MaxTime * -1210, 0);
            else if (Media.Position > TimeSpan.FromMilliseconds(MaxTime / 2))
                MoveImage.Margin = new Thickness(0, 0, (Media.Position.TotalMilliseconds - MaxTime / 2) / MaxTime * 1210, 0);
            else
                MoveImage.Margin = new Thickness();
            UpdateData(Data);
        }

        /// <summary>
        /// Linear blend: pos 0 gives from, 1 gives to, and Lerp(2, 4, 0.25) = 2 × 0.75 + 4 × 0.25 =
        /// 2.5.
        /// </summary>
        private float Lerp(float from, float to, float pos)
        {
            return from * (1.0F - pos) + to * pos;
        }

        /// <summary>
        /// The first and last offset entries are copied unchanged. Each interior entry mixes its
        /// raw value with a Lerp between rawData[i − offset] and rawData[i + offset]. Example with
        /// offset 5 and i = 7: curIndex 2, pos = 3/11 ≈ 0.27. With adjustValue 0.001 the output
        /// stays 99.9% raw. An offset of 0 makes the modulo divide by zero.
        /// </summary>
        private float[] SmoothData(float[] rawData, float adjustValue, int offset)
        {
            float[] ret = new float[rawData.Length];
            int len = ret.Length;
            for (int i = 0; i < len; i++)
            {
                if (i < offset || i >= len - offset)
                {
                    ret[i] = rawData[i];
                }
                else
                {
                    int curIndex = i - offset;

                    float pos = (curIndex % (offset * 2) + 1) / (float)(offset * 2 + 1);
                    int startIndex = curIndex;
                    int endIndex = i + offset;
                    float dot1 = rawData[startIndex];
                    float dot2 = rawData[endIndex];
                    float sum = Lerp(dot1, dot2, pos);
                    ret[i] = rawData[i] * (1 - adjustValue) + sum * adjustValue;
                }
            }
            return ret;
        }

        /// <summary>
        /// Falls linearly from val to 0, so val 8 and len 5 give 8, 6, 4, 2, 0. A len of 1 divides
        /// 0 by 0f and yields NaN, and a len of 0 returns an empty array.
        /// </summary>
        private float[] CreateRamp(float val, int len)
        {
            float[] ret = new float[len];
            for (int i = 0; i < len; i++)
            {
                float ratio = 1 - i / ((float)(len - 1));
                ret[i] = val * ratio;
            }
            return ret;
        }

        /// <summary>
        /// Returns false only when the RIFF, WAVE or "fmt " tags do not match; every other outcome
        /// returns true with Data filled.
        /// </summary>
        private bool TryLoadWaveData(string path, float smoothFactor = 0.001f, int maxSmoothRange = 5, float changePointThreshold = 0.5f)
        {
            using (FileStream fs = System.IO.File.OpenRead(path))
            {
                byte[] riffHeader = new byte[4];
                fs.Read(riffHeader, 0, 4);
                if (Encoding.ASCII.GetString(riffHeader) != "RIFF")
                    return false;

                // Skips the 4-byte RIFF size field.
                fs.Seek(4, SeekOrigin.Current);

                byte[] waveHeader = new byte[4];
                fs.Read(waveHeader, 0, 4);
                if (Encoding.ASCII.GetString(waveHeader) != "WAVE")
                    return false;

                byte[] fmtHeader = new byte[8];
                fs.Read(fmtHeader, 0, 8);
                if (Encoding.ASCII.GetString(fmtHeader, 0, 4) != "fmt ")
                    return false;

                // Skips the fmt body by the length stored in its header, so extended fmt chunks
                // are handled.
                fs.Seek(BitConverter.ToInt32(fmtHeader, 4), SeekOrigin.Current);

                // Skips non-data chunks by their stated length. If no data chunk is found, reads
                // past the end fill zeros, the loop runs out, and Data ends up empty while the
                // method still returns true.
                for (int i = 1; i < MaxTime; i++)
                {
                    byte[] chunkHeader = new byte[8];
                    fs.Read(chunkHeader, 0, 8);
                    if (Encoding.ASCII.GetString(chunkHeader, 0, 4) == "data")
                    {
                        break;
                    }
                    else
                    {
                        int dataLength = BitConverter.ToInt32(chunkHeader, 4);
                        fs.Seek(dataLength, SeekOrigin.Current);
                    }
                }

                byte[] audioData;
                // Collects every byte from the data payload to the end of the file.
                using (MemoryStream ms = new MemoryStream())
                {
                    byte[] buffer = new byte[4096];
                    int bytesRead;
                    while ((bytesRead = fs.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        ms.Write(buffer, 0, bytesRead);
                    }
                    audioData = ms.ToArray();
                }

                // Each byte is treated as an unsigned 8-bit sample centred on 127, so 0 maps to
                // about −0.99 and 255 to 1.0. Every 256 bytes are summed into one value, so 1,000
                // bytes give 4 values. Wider or multichannel samples are still read byte by byte.
                Data = audioData
                    .Select((b, i) => new
                    {
                        group = i / 256,
                        value = (b - 127) / 128f
                    })
                    .GroupBy(e => e.group)
                    .Select(e => e.Select(v => v.value).Sum())
                    .ToArray();
            }
            Data = SmoothData(Data, smoothFactor, maxSmoothRange);
            // Spike damping. When neighbours differ by more than the threshold, Data[i − offset]
            // and Data[i + offset] are both set to the mean of the values just outside them. For
            // example, 0 at i − 2 and 1 at i + 2 give 0.5 at i − 1 and i + 1. The offset keeps
            // widening while the bounds allow and the next step still exceeds the threshold;
            // Data[i] itself is never changed.
            for (int i = 1; i < Data.Length; i++)
            {
                float change = Math.Abs(Data[i] - Data[i - 1]);
                if (change > changePointThreshold)
                {
                    int offset = 1;
                    while (i - offset - 1 >= 0 && i + offset + 2 < Data.Length && change > changePointThreshold)
                    {
                        Data[i - offset] = (Data[i - offset - 1] + Data[i + offset + 1]) / 2;
                        Data[i + offset] = (Data[i - offset - 1] + Data[i + offset + 1]) / 2;
                        offset++;
                        change = Math.Abs(Data[i + offset] - Data[i + offset + 1]);
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Shows a 46×46 lock image at (128, 21) and slides it to x 234 over 2.5 s. After 3 s it
        /// pauses, marks the preview denied and shows the cover and register tip, then 200 ms later
        /// performs the same reset as OnMediaCompleted. Exceptions outside the try escape the async
        /// lambda.
        /// </summary>
        private void ShowLockedPreview()
        {
            Dispatcher.BeginInvoke((Action)(async () =>
            {
                Image image = new Image();
                image.Source = "HaveLockImg".FindThemeRes<ImageSource>();
                image.Width = 46;
                image.Height = 46;
                Canvas.SetLeft(image, 128.0);
                Canvas.SetTop(image, 21.0);
                Canvas.Children.Add(image);
                // Nearest-neighbour scaling and aliased edges keep the small lock image crisp
                // rather than blurred.
                RenderOptions.SetBitmapScalingMode(image, BitmapScalingMode.NearestNeighbor);
                RenderOptions.SetEdgeMode(image, EdgeMode.Aliased);
                DoubleAnimation doubleAnimation = new DoubleAnimation();
                doubleAnimation.From = 128.0;
                doubleAnimation.To = 234.0;
                doubleAnimation.Duration = new Duration(TimeSpan.FromSeconds(2.5));
                Storyboard.SetTarget(doubleAnimation, image);
                Storyboard.SetTargetProperty(doubleAnimation, new PropertyPath(Canvas.LeftProperty));
                Storyboard storyboard = new Storyboard();
                storyboard.Children.Add(doubleAnimation);
                storyboard.Begin();
                await Task.Delay(3000);
                try
                {
                    Media.Pause();
                    Source.StatusUpdate(RepairPreviewState.PreviewDeny);
                    cover.Source = "CoverImg".FindThemeRes<ImageSource>();
                    IsRegisteredTip.Visibility = Visibility.Visible;
                }
                catch (Exception ex)
                {
                    ex.PrintStackTrace(null, false, false);
                }
                await Task.Delay(200);
                Media.Reset();
                Media.CurrentPlayState = PlayState.Stop;
                Media.MediaSource = new MediaSource(Source.GetTempPath());
                Slider_test.Value = 50;
                PlayTb.IsChecked = false;
                Play1Animation.Stop(this);
                Play2Animation.Stop(this);
                MoveImage.Opacity = 0.0;
                timer.Stop();
                cover.Stretch = Stretch.Uniform;
                cover.MaxWidth = 210.0;
                cover.MaxHeight = 210.0;
            }));
        }
        #endregion
    }
}
