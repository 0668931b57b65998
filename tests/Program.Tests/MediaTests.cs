using System;
using System.IO;
using System.Linq;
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

        public void Dispose()
        {
            Directory.Delete(_dir, true);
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
    }
}
