using System.Collections.Generic;
using Windows4FendaToFileRepair.Models;

namespace Windows4FendaToFileRepair.Helper
{
    /// <summary>
    /// Files refused when added, kept by the add operation they came with
    /// </summary>
    public class AddFileErrorHelper
    {
        private static readonly AddFileErrorHelper _instance = new AddFileErrorHelper();

        public readonly SafeDictionary<string, SafeDictionary<string, AddFileError>> _errorsDic = new SafeDictionary<string, SafeDictionary<string, AddFileError>>();

        public static AddFileErrorHelper AddErrorInstance()
        {
            return _instance;
        }

        public void Clear()
        {
            _errorsDic.Clear();
        }

        /// <summary>
        /// Key of one drop of files
        /// </summary>
        public static string GetDropAddFile(List<string> files)
        {
            return string.Join("|", files);
        }
    }
}
