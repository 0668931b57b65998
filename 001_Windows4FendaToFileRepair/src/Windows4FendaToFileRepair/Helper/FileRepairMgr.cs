using System;
using System.Collections.Generic;
using System.Linq;
using CYSAREX.Language;
using Windows4FendaToFileRepair.Models;

namespace Windows4FendaToFileRepair.Helper
{
    /// <summary>
    /// The repair history: the finished repairs, kept by type in RepairHistoryStore
    /// </summary>
    public static class FileRepairMgr
    {
        private static readonly RepairType[] HistoryTypes = { RepairType.VideoRepair, RepairType.PhotoRepair, RepairType.DocRepair, RepairType.AudioRepair, RepairType.MailRepair };

        /// <summary>
        /// Raised when the history changes
        /// </summary>
        public static event EventHandler Event;

        public static void AddOrUpdate(FileRepair file)
        {
            RepairHistoryStore.Instance.AddOrUpdate(file);
            Event?.Invoke(null, EventArgs.Empty);
        }

        /// <summary>
        /// Every record, the latest first
        /// </summary>
        public static List<FileRepair> GetAll()
        {
            return HistoryTypes.SelectMany(type => RepairHistoryStore.Instance.GetFiles(type)).OrderByDescending(file => file.RepairDateTime).ToList();
        }

        public static void Deleted(FileRepair file)
        {
            RepairHistoryStore.Instance.Remove(file);
            Event?.Invoke(null, EventArgs.Empty);
        }

        /// <summary>
        /// Deletes the records of the type; HistoryRepair (the whole history) deletes every type
        /// </summary>
        public static void DeleteAllFileByRepairType(RepairType repairType)
        {
            foreach (var type in repairType == RepairType.HistoryRepair ? HistoryTypes : new[] { repairType })
                RepairHistoryStore.Instance.RemoveAll(type);
            Event?.Invoke(null, EventArgs.Empty);
        }

        public static FileRepairTypeMessage GetRepairTypeMessage(RepairType repairType)
        {
            string name = repairType switch
            {
                RepairType.VideoRepair => "Video",
                RepairType.PhotoRepair => "Photo",
                RepairType.DocRepair => "Document",
                RepairType.AudioRepair => "Audio",
                _ => "Other"
            };
            return new FileRepairTypeMessage { desc = LanguageManager.Instance[$"History_Type_{name}"] };
        }
    }

    public class FileRepairTypeMessage
    {
        public string desc { get; set; }
    }
}
