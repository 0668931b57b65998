using Windows4FendaToFileRepair.Helper;

namespace Windows4FendaToFileRepair.Models
{
    /// <summary>
    /// A file added beside another one for its repair
    /// </summary>
    public class XtraFileAddition
    {
    }

    /// <summary>
    /// The repair page's record of its files
    /// </summary>
    public class RepairFileEntity
    {
        public static T CreateInstance<T>() where T : RepairFileEntity, new() => new T();
    }

    /// <summary>
    /// What the file check found out about a file
    /// </summary>
    public enum FilterResultType
    {
        None,
        三星防伪视频
    }

    /// <summary>
    /// The repair pages' settings
    /// </summary>
    public class MyConfig
    {
        public static MyConfig Instance { get; } = new MyConfig();

        public int Int_RepairMode => AppConfigHelper.Instance.GetAppSettingValue("RepairMode", 0);
    }
}
