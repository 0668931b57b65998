using Microsoft.Win32;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows;
using Windows4FendaToFileRepair.Controls;
using Windows4FendaToFileRepair.Helper;
using Windows4FendaToFileRepair.Models;
using Windows4FendaToFileRepair.Views;
using System.Windows.Threading;
using System.Windows.Controls;

namespace Windows4FendaToFileRepair.ViewModels
{
    /// <summary> <para>Lớp PhotoRepairPageVM được thiết kế để quản lý trang khôi phục các tệp ảnh trong ứng dụng này.</para>
    /// <para>Lớp này có các phương thức sau:</para>
    /// <list>
    ///     <item> Phương thức PhotoRepairPageVM(): Constructor cho lớp này khởi tạo các thuộc tính của lớp và thiết lập chế độ khôi phục.</item>
    ///     <item> Phương thức OnPageLoaded(): Được gọi khi trang xử lý ảnh được tải và hiển thị cho người dùng.</item>
    /// </list></summary>
    public class PhotoRepairPageVM : RepairVMBase
    {
        public int RepairMode { get; set; }

        public Dictionary<FileRepairType, int> RepairCountDict { get; set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PhotoRepairPageVM() : base()
        {
            // RepairType must be set before the controller is built, because the controller
            // receives it. Swapping the lines would pass the value left by the base constructor.
            RepairType = RepairType.PhotoRepair;
            _repairViewModelController = new RepairViewModelController(RepairType);
            FileAdditons = new Dictionary<string, List<XtraFileAddition>>();
            this.Entity = RepairFileEntity.CreateInstance<RepairFileEntity>();
            // RepairCountDict starts empty. Its indexer throws KeyNotFoundException for absent
            // keys, so use TryGetValue or ContainsKey.
            this.RepairCountDict = new Dictionary<FileRepairType, int>();
            RepairMode = MyConfig.Instance.Int_RepairMode;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnPageLoaded()
        {
            base.OnPageLoaded();
            // Rereading RepairMode after base.OnPageLoaded picks up a config change made since
            // construction or the last load.
            this.RepairMode = MyConfig.Instance.Int_RepairMode;
        }
    }
}
