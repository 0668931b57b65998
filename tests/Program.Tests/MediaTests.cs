using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using NAudio.Wave;
using Windows4FendaToFileRepair.Helper;
using Windows4FendaToFileRepair.Models;
using Windows4FendaToFileRepair.Models.RepairAndPreview;
using Xunit;

namespace Program.Tests
{
    public class MediaTests : IDisposable
    {
        private readonly string _dir = Directory.CreateTempSubdirectory("media").FullName;
        private readonly string _path = Environment.GetEnvironmentVariable("PATH");
        private readonly string _cfg = Path.Combine(AppContext.BaseDirectory, "config.cfg");

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("PATH", _path);
            File.Delete(_cfg);
            Directory.Delete(_dir, true);
        }

        // Puts an ffmpeg.exe on PATH that records its arguments and writes one frame where the pattern says.
        private string FakeFfmpeg(int exitCode)
        {
            var script = Path.Combine(_dir, "ffmpeg.exe");
            File.WriteAllText(script, "#!/bin/sh\nprintf '%s\\n' \"$@\" > \"$(dirname \"$0\")/args.txt\"\nfor last; do :; done\ntouch \"$(dirname \"$last\")/001.jpg\"\nexit " + exitCode + "\n");
            File.SetUnixFileMode(script, UnixFileMode.UserRead | UnixFileMode.UserWrite | UnixFileMode.UserExecute);
            Environment.SetEnvironmentVariable("PATH", _dir + Path.PathSeparator + _path);
            return Path.Combine(_dir, "args.txt");
        }

        // A wave file of the given format and length, samples rising and falling.
        private string MakeWave(string name, WaveFormat format, int seconds)
        {
            var path = Path.Combine(_dir, name);
            using (var writer = new WaveFileWriter(path, format))
            {
                writer.Write(Enumerable.Range(0, format.AverageBytesPerSecond * seconds).Select(i => (byte)i).ToArray(), 0, format.AverageBytesPerSecond * seconds);
            }
            return path;
        }

        private static double Seconds(string wave)
        {
            using (var reader = new WaveFileReader(wave))
            {
                return reader.TotalTime.TotalSeconds;
            }
        }

        [Fact]
        public async Task AudioPreview_IsTheAudioReadIntoAWaveFileOfTheAskedPart()
        {
            var wave = MakeWave("in.wav", new WaveFormat(8000, 16, 1), 20);
            var thumb = Path.Combine(_dir, "thumb.wav");

            await PreviewHelper.PreviewReadAudio2ThumbAsync(wave, thumb);
            Assert.Equal(15, Seconds(thumb), 2);
            await PreviewHelper.PreviewReadAllAudio2Thumb(wave, thumb);
            Assert.Equal(20, Seconds(thumb), 2);
            await new FileRepair { FilePath = wave }.ExtractVideoAsync(wave, 10, 10.1, thumb);
            Assert.Equal(0.1, Seconds(thumb), 2);
        }

        [Fact]
        public void OugeWav_IsAWaveFileOfNeitherPcmNorFloatSamples()
        {
            var other = Path.Combine(_dir, "in.mp3");
            File.WriteAllBytes(other, new byte[64]);

            Assert.False(PreviewHelper.IsOugeWav(MakeWave("pcm.wav", new WaveFormat(8000, 16, 1), 1)));
            Assert.False(PreviewHelper.IsOugeWav(MakeWave("float.wav", WaveFormat.CreateIeeeFloatWaveFormat(8000, 1), 1)));
            Assert.True(PreviewHelper.IsOugeWav(MakeWave("alaw.wav", WaveFormat.CreateALawFormat(8000, 1), 1)));
            Assert.False(PreviewHelper.IsOugeWav(other));
        }

        [Theory]
        [InlineData("[INFO]\nGOTYOURLICENSECODEWHRER_LICENSE_INT = 10\n", true)]
        [InlineData("[INFO]\nGOTYOURLICENSECODEWHRER_LICENSE_INT = 1\n", false)]
        [InlineData(null, false)]
        public async Task SampleVideoFrames_RunsFfmpegWithTheConfiguredInterval(string cfg, bool everyTenth)
        {
            if (cfg != null)
            {
                File.WriteAllText(_cfg, cfg);
            }
            FFmpegWrapperHelper.InitializeFrameSamplingConfig();
            var args = FakeFfmpeg(0);
            var video = Path.Combine(_dir, "in.mp4");
            File.WriteAllBytes(video, new byte[16]);
            var frames = Path.Combine(_dir, "frames");

            Assert.True(await FFmpegWrapperHelper.SampleVideoFramesAsync(video, frames, CancellationToken.None));

            var filter = everyTenth ? new[] { "-vf", "select=not(mod(n\\,10))", "-vsync", "vfr" } : new string[0];
            var expected = new[] { "-hide_banner", "-y", "-i", video }.Concat(filter).Concat(new[] { "-q:v", "1", Path.Combine(frames, "%03d.jpg") });
            Assert.Equal(expected, File.ReadAllLines(args));
        }

        [Fact]
        public async Task SampleVideoFrames_FailsOnMissingVideoOrFfmpegError()
        {
            var args = FakeFfmpeg(1);
            var video = Path.Combine(_dir, "in.mp4");
            var frames = Path.Combine(_dir, "frames");

            Assert.False(await FFmpegWrapperHelper.SampleVideoFramesAsync(video, frames, CancellationToken.None));
            Assert.False(File.Exists(args));

            File.WriteAllBytes(video, new byte[16]);
            Assert.False(await FFmpegWrapperHelper.SampleVideoFramesAsync(video, frames, CancellationToken.None));
            Assert.True(File.Exists(args));
        }
    }
}
