/*
 * Holds one zip archive entry's name, extension, size, modified time as text and folder flag, with
 * no behaviour of its own.
 */
namespace Windows4FendaToFileRepair.Models
{
    public class ZipFileMethod
    {
        //最后修改时间
        public string LastModifiedTime { get; set; }
        //文件大小
        public long Size { get; set; }
        //文件类型
        public string FileExtension { get; set; }
        //文件名
        public string FileName { get; set; }
        //是否文件夹
        public bool IsDirectory { get; set; }
    }
}
