using TsDocument;
using Windows4FendaToFileRepair.Helper;
using Xunit;

namespace Program.Tests
{
    // The extension tables that decide which files each repair takes.
    public class FormatTableTests
    {
        [Fact]
        public void PhotoRepair_TakesTifBesideJpgAndRefusesVideo()
        {
            Assert.True(BitmapDic.GetImageRepairDic().ContainsKey("TIF"));
            Assert.True(BitmapDic.GetImageRepairDic().ContainsKey("jpg"));
            Assert.True(BitmapDic.GetTranImageDic().ContainsKey("Tif"));
            Assert.False(BitmapDic.GetImageRepairDic().ContainsKey("mp4"));
        }

        [Fact]
        public void VideoRepair_TakesItsFormatsAndOffersThemInTheFilter()
        {
            Assert.True(VideoHelper.GetVideoRepairDic().ContainsKey("VOB"));
            Assert.False(VideoHelper.GetVideoRepairDic().ContainsKey("jpg"));
            Assert.StartsWith("Video files(*.mp4;*.mov;", VideoHelper.GetVideoRepairFilterFormat());
            Assert.EndsWith("|*.*", VideoHelper.GetVideoRepairFilterFormat());
        }

        [Fact]
        public void AudioRepair_TakesExtensionsWithOrWithoutDotInAnyCase()
        {
            Assert.True(AudioHelper.GetAudioRepairDic().ContainsKey(".MP3"));
            Assert.True(AudioHelper.GetAudioRepairDic().ContainsKey("flac"));
            Assert.False(AudioHelper.GetAudioRepairDic().ContainsKey(".mp4"));
            Assert.StartsWith(".Aac, .Mp3,", AudioHelper.GetAudioRepairSupportFormat());
            Assert.Contains("*.wav;", AudioHelper.GetAudioRepairFilterFormat());
        }

        [Fact]
        public void DocRepair_TakesOfficeAndArchivesAndRefusesImages()
        {
            Assert.True(DocumentDic.GetDocRepairDic().ContainsKey(ExtensionParameters.Docx));
            Assert.True(DocumentDic.GetDocRepairDic().ContainsKey(ExtensionParameters.Win7z));
            Assert.False(DocumentDic.GetDocRepairDic().ContainsKey(ExtensionParameters.Jpg));
        }

        [Fact]
        public void FileExtension_IsFoundFromTheFileExtensionInAnyCase()
        {
            Assert.Equal(FileExtension.Jpg, ConstantParameters.GetFileExtensionEnum(".JPG"));
            Assert.Equal(FileExtension.Tif, ConstantParameters.GetFileExtensionEnum(".tif"));
            Assert.Equal(FileExtension.None, ConstantParameters.GetFileExtensionEnum(".xyz"));
        }
    }
}
