using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Windows4FendaToFileRepair.Controls;
using Windows4FendaToFileRepair.Helper;
using Windows4FendaToFileRepair.Models;
using Windows4FendaToFileRepair.Views;
using System.Windows;
using Microsoft.Win32;
using System.Windows.Threading;
using System.Security.Policy;

namespace Windows4FendaToFileRepair.ViewModels
{
    /// <summary> <para>Lớp VideoRepairPageVM là một lớp ViewModel kế thừa từ lớp RepairVMBase.</para>
    /// <para>Lớp VideoRepairPageVM có các phương thức sau:</para>
    /// <para>Constructor VideoRepairPageVM() khởi tạo các thuộc tính của lớp và thiết lập chế độ sửa file.</para>
    /// <para>Hàm OnPageLoaded() được gọi khi trang sửa file video đã được tải xong.</para> </summary>
    public class VideoRepairPageVM : RepairVMBase
    {
        public int RepairMode { get; set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public VideoRepairPageVM() : base()
        {
            // This must precede building the controller, which takes RepairType as its argument.
            // On this page it passes VideoRepair.
            RepairType = RepairType.VideoRepair;
            _repairViewModelController = new RepairViewModelController(RepairType);
            FileAdditons = new Dictionary<string, List<XtraFileAddition>>();
            this.Entity = RepairFileEntity.CreateInstance<RepairFileEntity>();
            this.RepairMode = MyConfig.Instance.Int_RepairMode;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void OnPageLoaded()
        {
            base.OnPageLoaded();
            // RepairMode is refreshed on every load, so it follows the current MyConfig setting
            // rather than the value read in the constructor.
            this.RepairMode = MyConfig.Instance.Int_RepairMode;
        }
    }
}
