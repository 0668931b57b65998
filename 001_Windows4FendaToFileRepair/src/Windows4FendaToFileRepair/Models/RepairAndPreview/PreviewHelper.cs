using System;
using System.IO;
using System.Threading.Tasks;
using NAudio.Wave;
using NAudio.Wave.SampleProviders;
using Windows4FendaToFileRepair.Helper;

namespace Windows4FendaToFileRepair.Models.RepairAndPreview
{
    /// <summary>
    /// Preview files of the preview controls: an audio file is read into a wave file to play and draw.
    /// </summary>
    public static class PreviewHelper
    {
        public static bool IsImage(string path)
        {
            // The table names extensions without their dot
            return BitmapDic.GetSysImageDic().ContainsKey(Path.GetExtension(path).TrimStart('.'));
        }

        public static bool IsAudio(string path)
        {
            return AudioHelper.GetAudioRepairDic().ContainsKey(Path.GetExtension(path));
        }

        /// <summary>
        /// A wave file whose samples are neither PCM nor float (as voice recorders write them).
        /// </summary>
        public static bool IsOugeWav(string path)
        {
            var encoding = WaveEncoding(path);
            return encoding != null && encoding != WaveFormatEncoding.Pcm && encoding != WaveFormatEncoding.IeeeFloat;
        }

        /// <summary>
        /// "mm:ss" of a time in milliseconds.
        /// </summary>
        public static string GetTimeText(double milliseconds)
        {
            return TimeSpan.FromMilliseconds(milliseconds).ToString(@"mm\:ss");
        }

        /// <summary>
        /// An image is its own preview: checks that it can be read.
        /// </summary>
        public static Task PreviewExtractImageOnlyAndHaveCheckThumbAsync(string path)
        {
            return Task.Run(() => File.OpenRead(path).Dispose());
        }

        /// <summary>
        /// The first 15 seconds of the audio as a wave file.
        /// </summary>
        public static Task PreviewReadAudio2ThumbAsync(string path, string thumbPath)
        {
            return ReadAudio2Thumb(path, thumbPath, TimeSpan.Zero, TimeSpan.FromSeconds(15));
        }

        /// <summary>
        /// The whole audio as a wave file.
        /// </summary>
        public static Task PreviewReadAllAudio2Thumb(string path, string thumbPath)
        {
            return ReadAudio2Thumb(path, thumbPath, TimeSpan.Zero, TimeSpan.Zero);
        }

        /// <summary>
        /// The audio from start on, for length (to its end when zero), as a 16-bit wave file.
        /// Wave files are read here; other formats through Media Foundation.
        /// </summary>
        public static Task ReadAudio2Thumb(string path, string thumbPath, TimeSpan start, TimeSpan length)
        {
            return Task.Run(() =>
            {
                var encoding = WaveEncoding(path);
                using (var reader = encoding == WaveFormatEncoding.Pcm || encoding == WaveFormatEncoding.IeeeFloat ? (WaveStream)new WaveFileReader(path) : new MediaFoundationReader(path))
                {
                    WaveFileWriter.CreateWaveFile16(thumbPath, new OffsetSampleProvider(reader.ToSampleProvider()) { SkipOver = start, Take = length });
                }
            });
        }

        // The sample encoding of a wave file, null for another file.
        private static WaveFormatEncoding? WaveEncoding(string path)
        {
            try
            {
                using (var reader = new WaveFileReader(path))
                {
                    return reader.WaveFormat.Encoding;
                }
            }
            catch (FormatException)
            {
                return null;
            }
        }
    }
}
