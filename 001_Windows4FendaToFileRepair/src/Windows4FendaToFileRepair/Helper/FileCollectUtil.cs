using System.Collections.Generic;
using System.Collections.ObjectModel;
using Windows4FendaToFileRepair.Models;

namespace Windows4FendaToFileRepair.Helper
{
    /// <summary>
    /// The diagnosis package that CollectFileDialog asks for; nothing opens that dialog, and nothing is collected.
    /// </summary>
    public class FileCollectUtil
    {
        public static FileCollectUtil Instance { get; } = new FileCollectUtil();

        public void DiagnosisPerform(ObservableCollection<FileRepair> files, List<string> paths)
        {
        }
    }
}
