using System;
using System.Linq;
using LicenseService;
using Windows4FendaToFileRepair.Helper;
using Windows4FendaToFileRepair.Models;
using Windows4FendaToFileRepair.ViewModels;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// The repair history as the history view reads it: FileRepairMgr over RepairHistoryStore.
    /// </summary>
    public class HistoryTests
    {
        [Fact]
        public void History_RecordsByType_UpdatesByFile_AndDeletes()
        {
            var video = Record("clip.mp4", RepairType.VideoRepair, 1);
            var photo = Record("photo.jpg", RepairType.PhotoRepair, 2);
            var document = Record("report.docx", RepairType.DocRepair, 3);
            int changes = 0;
            EventHandler onChange = (s, e) => changes++;
            FileRepairMgr.Event += onChange;
            try
            {
                foreach (var file in new[] { video, photo, document, photo })
                    FileRepairMgr.AddOrUpdate(file);

                // Latest first, each file once; the type filter of the view keeps its own type
                var all = FileRepairMgr.GetAll();
                Assert.True(all.IndexOf(document) < all.IndexOf(photo) && all.IndexOf(photo) < all.IndexOf(video));
                Assert.Single(all, photo);
                Assert.Contains(document, RepairHistoryStore.Instance.GetFiles(RepairType.DocRepair));
                Assert.DoesNotContain(video, RepairHistoryStore.Instance.GetFiles(RepairType.PhotoRepair));

                FileRepairMgr.Deleted(photo);
                FileRepairMgr.DeleteAllFileByRepairType(RepairType.VideoRepair);
                Assert.DoesNotContain(photo, FileRepairMgr.GetAll());
                Assert.Empty(RepairHistoryStore.Instance.GetFiles(RepairType.VideoRepair));
                Assert.Contains(document, FileRepairMgr.GetAll());
                Assert.Equal(6, changes);
            }
            finally
            {
                FileRepairMgr.Event -= onChange;
                FileRepairMgr.Deleted(document);
            }
        }

        [Fact]
        public void History_SaveMeetsTheFreeLimit_AndDeleteAllEmptiesEveryType()
        {
            foreach (var file in new[] { Record("clip.mp4", RepairType.VideoRepair, 1), Record("photo.jpg", RepairType.PhotoRepair, 2), Record("song.mp3", RepairType.AudioRepair, 3) })
                FileRepairMgr.AddOrUpdate(file);
            var shown = FileRepairMgr.GetAll();

            // The history's save goes through the page's refusal: the free version meets the buy bar, a paid one saves
            var page = new PhotoRepairPageVM();
            Assert.False(page.SafeExport(shown));
            Assert.True(page.IsShowBuyToast);
            License.SetForTest(true, true);
            try
            {
                Assert.True(page.SafeExport(shown));
            }
            finally
            {
                License.SetForTest(false, false);
            }

            // Delete all with the filter on every type, as the menu's history shows it
            FileRepairMgr.DeleteAllFileByRepairType(RepairType.HistoryRepair);
            Assert.Empty(FileRepairMgr.GetAll());
        }

        private static FileRepair Record(string name, RepairType repairType, int minutes)
        {
            return new FileRepair(name, repairType) { RepairStatus = RepairStatus.Success, RepairDateTime = DateTime.Now.AddMinutes(minutes) };
        }
    }
}
