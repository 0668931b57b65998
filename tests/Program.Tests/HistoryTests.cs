using System;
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
