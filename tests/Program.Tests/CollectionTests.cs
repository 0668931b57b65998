using System.Collections.Generic;
using System.IO;
using Windows4FendaToFileRepair.Helper;
using Xunit;

namespace Program.Tests
{
    public class CollectionTests
    {
        [Fact]
        public void DamagedFile_IsCollectedOnlyWhenTheSettingsAskForIt()
        {
            string video = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".mp4");
            File.WriteAllBytes(video, new byte[2 * 1024 * 1024]);
            var config = FileCollectConfig.Instance;
            var videoSettings = new FileSettings { Format = new Dictionary<string, byte> { { "MP4", 1 } }, MinSize = 1, MaxSize = 10 };
            config.CollectSettings = new CollectSettings
            {
                Switch = true,
                CollectEvents = new List<CollectEvent> { CollectEvent.AdvanceRepairFail },
                VideoSettings = videoSettings
            };
            try
            {
                Assert.True(config.UploadCollectFile(video, null, CollectType.Video, CollectEvent.AdvanceRepairFail));

                // The event is not collected, the type has no settings.
                Assert.False(config.UploadCollectFile(video, null, CollectType.Video, CollectEvent.FastRepairFail));
                Assert.False(config.UploadCollectFile(video, null, CollectType.Photo, CollectEvent.AdvanceRepairFail));

                // The file is smaller than the least size, then of a format not collected; "*" takes every format.
                videoSettings.MinSize = 3;
                Assert.False(config.UploadCollectFile(video, null, CollectType.Video, CollectEvent.AdvanceRepairFail));
                videoSettings.MinSize = 0;
                videoSettings.Format = new Dictionary<string, byte> { { "mov", 1 } };
                Assert.False(config.UploadCollectFile(video, null, CollectType.Video, CollectEvent.AdvanceRepairFail));
                videoSettings.Format = new Dictionary<string, byte> { { FileCollectConfig.All, 1 } };
                Assert.True(config.UploadCollectFile(video, null, CollectType.Video, CollectEvent.AdvanceRepairFail));

                // Switched off, nothing is collected.
                config.CollectSettings.Switch = false;
                Assert.False(config.UploadCollectFile(video, null, CollectType.Video, CollectEvent.AdvanceRepairFail));
            }
            finally
            {
                config.CollectSettings = null;
                File.Delete(video);
            }
        }
    }
}
