using TS.MvvmLight;
using Windows4FendaToFileRepair.Models;

namespace Windows4FendaToFileRepair.ViewModels
{
    /// <summary>
    /// Before and after of an enhanced or colorized video
    /// </summary>
    public class VideoFileEnhancePreviewVM : ViewModelBase
    {
        private readonly FileEnhance _file;

        public VideoFileEnhancePreviewVM(FileEnhance file)
        {
            _file = file;
        }

        public string OriginalPath => _file.FilePath;

        /// <summary>
        /// The enhanced video (the colorizer's player shows it and filters it back to grey for the before)
        /// </summary>
        public string VideoPath => _file.PreviewLocalPath;
    }
}
