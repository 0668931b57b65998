/*
 * Compares a file with an example file once, at construction, and keeps the three results as
 * booleans.
 */
using TS.MvvmLight;

namespace Windows4FendaToFileRepair.Models
{
    public class AdvanceVideoRepair : BindBase
    {
        public AdvanceVideoRepair(FileRepair file, FileRepair exampleFileRepair)
        {
            // The extension check ignores case, so "MOV" matches "mov". The other two checks use
            // ==. Either argument being null throws when its properties are read.
            ExtensionCompare = string.Equals(file.Extension, exampleFileRepair.Extension, System.StringComparison.OrdinalIgnoreCase);
            ResolutionCompare = file.Resolution == exampleFileRepair.Resolution;
            FileEncodingCompare = file.FileEncoding == exampleFileRepair.FileEncoding;
        }

        /// <summary>
        /// 文件后缀兼容性
        /// </summary>
        public bool ExtensionCompare
        {
            get;set;
        }

        /// <summary>
        /// 分辨率相近
        /// </summary>
        public bool ResolutionCompare
        {
            get;set;
        }

        /// <summary>
        /// 编码一致
        /// </summary>
        public bool FileEncodingCompare
        {
            get;set;
        }
    }
}
