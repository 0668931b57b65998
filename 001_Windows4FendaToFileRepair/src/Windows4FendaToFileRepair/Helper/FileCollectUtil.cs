using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using Windows4FendaToFileRepair.Models;

namespace Windows4FendaToFileRepair.Helper
{
    /// <summary>
    /// The diagnosis package: the repair files and the other files named go to the collection under its settings.
    /// </summary>
    public class FileCollectUtil
    {
        public static FileCollectUtil Instance { get; } = new FileCollectUtil();

        public void DiagnosisPerform(ObservableCollection<FileRepair> files, List<string> paths)
        {
            foreach (var file in files)
            {
                FileCollectConfig.Instance.UploadCollectFile(file.FilePath, null, ToCollectType(file.RepairType), CollectEvent.All);
            }

            foreach (var path in paths)
            {
                FileCollectConfig.Instance.UploadCollectFile(path, null, CollectType.None, CollectEvent.All);
            }
        }

        private static CollectType ToCollectType(RepairType type)
        {
            return type switch
            {
                RepairType.VideoRepair => CollectType.Video,
                RepairType.PhotoRepair => CollectType.Photo,
                RepairType.DocRepair => CollectType.Document,
                RepairType.AudioRepair => CollectType.Audio,
                _ => CollectType.None
            };
        }
    }
}
