using System.Linq;

namespace Windows4FendaToFileRepair.Helper
{
    public static partial class AudioHelper
    {
        // Open-file dialog filter of the audio formats
        static string AudioSafeExtension => string.Format("{0} {1}({2})|{2}", ExtensionString.Filter("Audio files", Dic.Keys), ExtensionString.AllFileFilter(), "*.*");

        // ".Aac, .Mp3, ..." as the video formats are shown
        static string AudioExtension => string.Join(", ", Dic.Keys.Select(item => "." + item));
    }
}
