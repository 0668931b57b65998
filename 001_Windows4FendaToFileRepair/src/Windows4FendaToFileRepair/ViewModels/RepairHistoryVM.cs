/*
 * Drives the repair-history list page. It loads FileRepair records into HistoryFiles, shows them
 * through a filtered ICollectionView, and tracks row selection for export, delete and preview.
 * OnPageLoaded rebuilds the records, the type-filter list, the filter predicate and the checked
 * totals, and it runs again after each add, delete or reload; OnPageUnLoaded detaches the
 * collection handler and the subscriptions. Added rows are queued for AttachPendingRepairEntities
 * behind a 200 ms timer, and EntityIsCheckedChanged keeps checkedSet and the header state in step
 * when a row's IsChecked changes. _historySource decides which records load and whether rows
 * without an available file are hidden. Licensed users export through ExportChecked and
 * ExportFile; other users go to the linked repair VM or to the register address.
 */
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using Windows4FendaToFileRepair.Views;
using Windows4FendaToFileRepair.Models;
using System.IO;
using System.Collections.Specialized;
using Windows4FendaToFileRepair.Helper;
using Windows4FendaToFileRepair.Properties;
using System.Windows.Data;
using System.Windows.Threading;
using TS.MvvmLight.Command;
using CYSAREX.Language;

namespace Windows4FendaToFileRepair.ViewModels
{
    /// <summary>
    /// 历史记录界面 vm
    /// </summary>
    public partial class RepairHistoryVM : CommonVMBase<FileRepair>
    {
        /// <summary>
        /// 侧边栏进入 history（告警：避免显示 _HistoryChangeCommon）
        /// </summary>
        public const string HistorySourceSidebar = "Sidebar";

        /// <summary>
        /// History 底部「查找更多历史文件」进入
        /// </summary>
        public const string HistorySourceHomeBottom = "Home_Bottom";

        /// <summary>
        /// 有损修复侧边栏进入 history（同上，非首页）
        /// </summary>
        public const string HistorySourceRepairSidebar = "Repair_Sidebar";

        private bool _isShowGoToRepair;
        // 跳回 对应的 修复功能 vm
        private RepairVMBase _gotoRepairVMBase;
        /// <summary>
        /// Rebuilt on every OnPageLoaded: element 0 is the «All» item with a null RepairType, and
        /// one item follows for each entry in _historyTypeFilterRepairTypes.
        /// </summary>
        private ObservableCollection<HistoryRepairFilterItem> _historyTypeFilters;
        /// <summary>
        /// Backing field read directly by GetVisibleHistoryFiles and by the filter predicate;
        /// OnPageLoaded writes it without the setter so that no extra refresh runs in the middle of
        /// a reload.
        /// </summary>
        private HistoryRepairFilterItem _selectedHistoryTypeFilter;
        /// <summary>
        /// Format passed to ExportRepairedFiles for every file in an export, whether one or many;
        /// the property setter mirrors each change into
        /// RepairExportBoxHelper.Instance.FormatValueKey.
        /// </summary>
        private RepairExportConvertFormat selectedAllExportConvertFormat;
        private int checkedCount;
        /// <summary>
        /// Tri-state header checkbox: true, false, or null, which UpdateCheckedStateAndCount sets
        /// when exactly one visible row is checked and which makes ExecuteCheckAllMethod do
        /// nothing.
        /// </summary>
        private bool? isCheckedAll;

        /// <summary>
        /// 历史文件类型过滤项
        /// </summary>
        public class HistoryRepairFilterItem
        {
            public string DisplayName { get; }

            /// <summary>
            /// 该分类对应的修复类型；<see langword="null"/> 表示「全部」
            /// </summary>
            public RepairType? RepairType { get; }

            /// <summary>
            /// Both values are fixed at construction; the filter list is replaced as a whole on
            /// reload instead of editing items.
            /// </summary>
            public HistoryRepairFilterItem(string displayName, RepairType? repairType)
            {
                DisplayName = displayName;
                RepairType = repairType;
            }
        }

        #region Command
        // 删除
        public DelegateCommand<object> ExecuteRemoveFile { get; }
        // 删除所有
        public DelegateCommand ExecuteRemoveAllFiles { get; }

        // 选中取消选中 切换
        public DelegateCommand<object> ExecuteCheckChanged { get; }
        // 全选
        public DelegateCommand ExecuteCheckAll { get; }
        // 导出
        public DelegateCommand<object> ExecuteExport { get; }
        // 导出选中
        public DelegateCommand ExecuteExportChecked { get; }

        // 导出所有
        public DelegateCommand ExecuteExportAll { get; }

        /// <summary>
        /// 跳转到 对应的 修复功能
        /// </summary>
        public DelegateCommand<object> ExecuteGoToRepair { get; }

        // 页面加载
        public DelegateCommand ExecutePageLoaded { get; }
        // 页面卸载
        public DelegateCommand ExecutePageUnLoaded { get; }
        // 预览
        public DelegateCommand<object> ExecuteOpenPreview { get; }



        #endregion
        /// <summary>
        /// 是否显示 goto repair btn
        /// </summary>
        public bool IsShowGoToRepair
        {
            get => _isShowGoToRepair;
            set => this.SetValue(ref _isShowGoToRepair, value);
        }


        /// <summary>
        /// Default collection view of HistoryFiles; ApplyHistoryFilter installs its predicate and
        /// Refresh re-runs it, so rows are hidden from the grid without being removed from
        /// HistoryFiles.
        /// </summary>
        public ICollectionView FilteredHistoryFiles
        {
            get => _filteredHistoryFiles;
            set => this.SetValue(ref _filteredHistoryFiles, value);
        }

        /// <summary>
        /// 列表顶部类型筛选（仅用于筛选 <see cref="HistoryFiles"/> 显示，不影响底层数据）
        /// </summary>
        public ObservableCollection<HistoryRepairFilterItem> HistoryTypeFilters
        {
            get => _historyTypeFilters;
            set => this.SetValue(ref _historyTypeFilters, value);
        }

        public HistoryRepairFilterItem SelectedHistoryTypeFilter
        {
            get => _selectedHistoryTypeFilter;
            set
            {
                // SetValue returning false means the same item was picked again, so the refresh
                // and recount are skipped.
                if (!this.SetValue(ref _selectedHistoryTypeFilter, value))
                {
                    return;
                }

                // Refresh comes first so that UpdateCheckedStateAndCount counts against the rows
                // the new filter leaves visible.
                RefreshFilteredHistoryFiles();
                UpdateCheckedStateAndCount();
            }
        }

        /// <summary>
        /// 是否显示「全部」类型筛选条（侧栏入口下隐藏）
        /// </summary>
        public bool IsShowTypeFilter => !string.Equals(_historySource, HistorySourceSidebar, StringComparison.Ordinal);
        public RepairExportConvertFormat SelectedAllExportConvertFormat
        {
            get => selectedAllExportConvertFormat;
            set
            {
                // Only a real change reaches the shared helper; assigning the same format again
                // leaves FormatValueKey as it was.
                if (!this.SetValue(ref selectedAllExportConvertFormat, value))
                {
                    return;
                }

                RepairExportBoxHelper.Instance.FormatValueKey = value;
            }
        }
        /// <summary>
        /// Number of checked rows among the visible ones, set by UpdateCheckedStateAndCount and
        /// SyncIsCheckedAllFromVisible; checked rows hidden by the filter are not counted.
        /// </summary>
        public int CheckedCount
        {
            get => checkedCount;
            set
            {
                if (!this.SetValue(ref checkedCount, value))
                    return;

            }
        }

        public bool? IsCheckedAll
        {
            get => this.isCheckedAll;
            set
            {
                this.SetValue(ref isCheckedAll, value);
            }
        }

        /// <summary>
        /// Subscribes to FileRepairMgr.Event for the life of the VM, and only ConfirmRemoveHistory
        /// removes that handler. Because OnPageLoaded is virtual, an override in a derived class
        /// runs from the call at the end of this constructor, before that class's own constructor
        /// body.
        /// </summary>
        public RepairHistoryVM(RepairType repairType)
        {
            this.RepairType = repairType;
            FileRepairMgr.Event += FileRepairs_OnValueChanged;
            // DispatcherTimer raises Tick on the dispatcher thread, so AttachPendingRepairEntities
            // runs there once per quiet period after adds.
            _attachDebounceTimer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(200) };
            _attachDebounceTimer.Tick += (s, e) => AttachPendingRepairEntities();
            ExecuteRemoveFile = new DelegateCommand<object>(ExecuteRemoveFileMethod);
            ExecuteRemoveAllFiles = new DelegateCommand(ExecuteRemoveAllFilesMethod);
            ExecuteCheckChanged = new DelegateCommand<object>(ExecuteCheckChangedMethod);
            ExecuteCheckAll = new DelegateCommand(ExecuteCheckAllMethod);
            ExecuteExport = new DelegateCommand<object>(ExecuteExportMethod);
            ExecuteExportChecked = new DelegateCommand(() => ExportChecked(_historySource));
            ExecuteExportAll = new DelegateCommand(() =>
            {
                // Forcing IsCheckedAll to true first means ExecuteCheckAllMethod checks every
                // visible row instead of returning on null; ExportChecked then works on every row
                // of HistoryFiles whose IsChecked is true.
                this.IsCheckedAll = true;
                ExecuteCheckAllMethod();
                ExportChecked(_historySource);
            });
            ExecuteGoToRepair = new DelegateCommand<object>(ExecuteGoToRepairMethod);
            ExecutePageLoaded = new DelegateCommand(OnPageLoaded);
            ExecutePageUnLoaded = new DelegateCommand(OnPageUnLoaded);
            ExecuteOpenPreview = new DelegateCommand<object>(ExecuteOpenPreviewMethod);
            // The records that exist already
            OnPageLoaded();
        }

        /// <summary>
        /// 列表顶部开关 全选 / 全不选；只作用于类型筛选后当前可见的行
        /// </summary>
        //全选操作
        private void ExecuteCheckAllMethod()
        {
            // Runs before the null check, so the export format is set up even when the header is
            // in its mixed state.
            EnsureSelectedRepairExportConvertFormatInited();
            // Null is the mixed state, set when exactly one visible row is checked; a header click
            // in that state changes no rows.
            if (IsCheckedAll == null)
            {
                return;
            }

            var target = IsCheckedAll.Value;
            List<FileRepair> visibleRepairs = GetVisibleHistoryFiles();
            foreach (var item in visibleRepairs)
            {
                // Rows already in the target state are skipped, so checkedSet only receives real
                // changes, and hidden rows keep their state. For example, with 5 rows, 3 of them
                // visible and 1 of those checked, target true checks the other 2 visible rows and
                // leaves the 2 hidden rows alone.
                if (item.IsChecked == target)
                {
                    continue;
                }

                item.IsChecked = target;
                if (target)
                {
                    checkedSet.Add(item);
                }
                else
                {
                    checkedSet.Remove(item);
                }
            }
        }

        /// <summary>
        /// 行内导出：仅将该行设为选中后，走与「批量导出」相同的 <see cref="ExportFile"/> 逻辑
        /// </summary>
        private void ExecuteExportMethod(object param)
        {
            // A param that is not a FileRepair becomes null, and ExportSingle then returns without
            // doing anything.
            ExportSingle(param as FileRepair, _historySource);
        }

        /// <summary>
        /// 导出单个文件
        /// </summary>
        /// <param name="file">要导出的文件记录</param>
        /// <param name="historySource">history 入口来源</param>
        public void ExportSingle(FileRepair file, string historySource)
        {
            if (file == null)
            {
                return;
            }

            // The row is marked checked through ToggleSingleCheck so that ExportChecked, which
            // works from IsChecked on HistoryFiles, includes it.
            ToggleSingleCheck(file, true);
            ExportChecked(historySource);
        }

        public void ExportChecked(string historySource)
        {
            EnsureSelectedRepairExportConvertFormatInited();
            // Counts over all of HistoryFiles, not only the rows the type filter shows, so a
            // checked row hidden by the filter is counted and exported as well.
            int selCount = HistoryFiles.Count(x => x.IsChecked == true);
            if (selCount <= 0)
            {
                ShowMessageInfo(LanguageManager.Message.ResourceManager.GetString("Common_PromptNoItemSelected"));
                return;
            }

            // The free version saves no repaired file: the page's buy bar, or on the menu's history the buy address
            if (!UserHelper.IsProLicense)
            {
                if (_gotoRepairVMBase == null)
                    Utils.LoadTxFormSafeUrl(AppConfigHelper.Instance.OpenRegisterAddress);
                else
                    _gotoRepairVMBase.SafeExport(HistoryFiles.Where(x => x.IsChecked == true));
                return;
            }

            //执行导出
            if (selCount == 1)
            {
                // A count of 1 sends isRadio true, which logs the single file name and shows no
                // summary toast; 2 or more send false.
                ExportFile(new List<FileRepair>(HistoryFiles.Where(x => x.IsChecked == true)), true, historySource);
            }
            else if (selCount > 1)
            {
                ExportFile(new List<FileRepair>(HistoryFiles.Where(x => x.IsChecked == true)), false, historySource);
            }

        }
        // 删除所有
        private void ExecuteRemoveAllFilesMethod()
        {
            // Anything but OK in this confirmation leaves the records untouched.
            var result = CustomMessageBox.Show(
                LanguageManager.Message.ResourceManager.GetString("Common_TheDeleteOperationCannotBeRestored_MessageId20"),
                string.Empty,
                MessageBoxButton.OKCancel,
                MessageBoxImage.Question);

            if (result != MessageBoxResult.OK)
            {
                return;
            }

            // What the view shows: the filter's type, or every type
            FileRepairMgr.DeleteAllFileByRepairType(_selectedHistoryTypeFilter?.RepairType ?? RepairType.HistoryRepair);

            // Reloads from FileRepairMgr, so the list, the filter items and the checked totals all
            // reflect the deletion.
            OnPageLoaded();
        }


        /// <summary>
        /// 删除 单个文件
        /// </summary>
        /// <param name="param"></param>
        private void ExecuteRemoveFileMethod(object param)
        {
            try
            {
                // The pattern match already rules out null; any other param type falls through to
                // the delete-failed message.
                if (param is FileRepair file && file != null)
                {

                    var messageContent = LanguageManager.Message.ResourceManager.GetString("History_DeleteSelectedFileMessageContent_MessageId51");
                    // "确定要删除选中的文件吗？"
                    // 定义消息框的自定义选项
                    var title = LanguageManager.Message.ResourceManager.GetString("History_DeleteSelectedFiles_WindowTitle_MessageId50");
                    // Button order sets the result index: Cancel is 0 and OK is 1, which the check
                    // below relies on.
                    var buttons = new[] { LanguageManager.Message.ResourceManager.GetString("Common_MBCancel"), LanguageManager.Message.ResourceManager.GetString("Common_MBOK") };
                    var result = CustomMessageBox.ShowTs(messageContent, title, buttons);

                    if (result != 1) // 1 means OK
                    {
                        return;
                    }

                    // The manager removes the record, and the page then reloads in full instead of
                    // removing the single row from HistoryFiles.
                    FileRepairMgr.Deleted(file);
                    OnPageLoaded();
                }
                else
                {
                    ShowMessage(LanguageManager.Message.ResourceManager.GetString("RepairVMBase_DeleteFailed"));
                }
            }
            catch (Exception ex)
            {
                // Failures in the dialog, the delete or the reload are reported to
                // MonitorSDKWraper and shown as the same delete-failed message.
                MonitorSDKWraper.OnError(ex);
                ShowMessage(LanguageManager.Message.ResourceManager.GetString("RepairVMBase_DeleteFailed"));
            }
        }

        /// <summary>
        /// 切换单个文件的选中状态
        /// </summary>
        /// <param name="param"></param>
        private void ExecuteCheckChangedMethod(object param)
        {
            if (param is FileRepair file && file != null)
            {
                // Passes the row's current IsChecked as the target, so the state already set on
                // the row is the one applied.
                ToggleSingleCheck(file, file.IsChecked);
            }
        }

        /// <summary>
        /// 添加历史记录，添加成功后，自动刷新界面
        /// </summary>
        /// <param name="file"></param>
        public void AddOrUpdate(FileRepair file)
        {


            // 添加历史记录
            // 1.  通知 history 修复成功
            FileRepairMgr.AddOrUpdate(file);

            // 刷新
            OnPageLoaded();


        }

        #region Private
        /// <summary>
        /// Looks up the shared view models through the «Locator» application resource: Photo,
        /// Video, Word and Audio map to their repair VMs, and every other type returns null.
        /// </summary>
        private RepairVMBase GetRepairVMBase(RepairType type)
        {
            var locator = (ViewModelLocator)Application.Current.Resources["Locator"];
            switch (type)
            {
                case RepairType.Photo:
                    // 获取 photovm
                    return locator.PhotoRepair;
                case RepairType.Video:
                    // 获取 vidoe vm
                    // 先发送给 vm 响应 往 预览页面跳 
                    return locator.VideoRepair;
                case RepairType.Word:
                    return locator.DocRepair;
                case RepairType.EXCEL:
                    break;
                case RepairType.PPT:
                    break;
                case RepairType.Email:
                    break;
                case RepairType.Zip:
                    break;
                case RepairType.Audio:
                    // 获取 audio vm
                    // 先发送给 vm 响应 往 预览页面跳 
                    return locator.AudioRepair;
                case RepairType.PDF:
                    break;
                default:
                    break;
            }


            return null;
        }
        #endregion
        /// <summary>
        ///  侧边栏独立的入口，不依赖于主窗口的 VMs 了
        /// </summary>
        public void ShowGoToRepair()
        {
            this.IsShowGoToRepair = false; //  显示 前往修复按钮
        }


        public void HideGoToRepair()
        {
            this.IsShowGoToRepair = true; //  隐藏 前往修复按钮
        }

        /// <summary>
        /// 页面加载
        /// </summary>
        protected virtual void OnPageLoaded()
        {
            // Removing the handler before adding it keeps exactly one handler attached, however
            // many times the page reloads.
            HistoryFiles.CollectionChanged -= HistoryFiles_OnCollectionChanged;
            HistoryFiles.CollectionChanged += HistoryFiles_OnCollectionChanged;
            // Clear raises Reset, and the handler then detaches every entity in _historyFileMap
            // before the new records arrive.
            this.HistoryFiles.Clear();
            // Nulling the field without notification makes ApplyHistoryFilter, reached from the
            // first Add below, fetch the view again.
            this._filteredHistoryFiles = null;
            var entsAll = innerInitData();
            foreach (var ent in entsAll)
            {
                // Each Add raises the collection handler, which queues the row for attachment,
                // restarts the debounce timer and recomputes the filter and the totals.
                HistoryFiles.Add(ent);
            }
            // CollectionViewSource.GetDefaultView returns the same view for the same collection,
            // so this reassigns the view the handler may already have set.
            this.FilteredHistoryFiles = CollectionViewSource.GetDefaultView(HistoryFiles) as ICollectionView;
            var filterItems = new List<HistoryRepairFilterItem>
            {
                new HistoryRepairFilterItem(LanguageManager.Common.ResourceManager.GetString("History_TypeFilter_All"), null),
            };

            foreach (RepairType type in _historyTypeFilterRepairTypes)
            {
                // Each type's label is the desc from FileRepairMgr.GetRepairTypeMessage.
                string display = FileRepairMgr.GetRepairTypeMessage(type).desc;
                filterItems.Add(new HistoryRepairFilterItem(display, type));
            }

            this.HistoryTypeFilters = new ObservableCollection<HistoryRepairFilterItem>(filterItems);
            // Writes the field directly so the setter's refresh does not run; the manual
            // notifications below update the bindings, and a single refresh follows at the end.
            this._selectedHistoryTypeFilter = this.HistoryTypeFilters[0];
            this.OnPropertyChanged(nameof(this.SelectedHistoryTypeFilter));
            // IsShowTypeFilter is computed from _historySource, so its change is raised by hand.
            this.OnPropertyChanged(nameof(this.IsShowTypeFilter));
            NotifyMoreHistoryVisible();
            RefreshFilteredHistoryFiles();
            UpdateCheckedStateAndCount();
        }

        /// <summary>
        /// 页面卸载
        /// </summary>
        protected void OnPageUnLoaded()
        {
            this.IsShow = false;
            // After unload, changes to HistoryFiles no longer reach the handler, so the filter and
            // the totals stay as they were until OnPageLoaded runs again.
            HistoryFiles.CollectionChanged -= HistoryFiles_OnCollectionChanged;
            _historyFileMap.Clear();
            _filteredHistoryFiles = null;
            ClearHistorySubscriptions();
        }

        /// <summary>
        /// Returns _gotoRepairVMBase only when this page's RepairType is Photo or Video; every
        /// other type gives null.
        /// </summary>
        RepairVMBase GetGotoVMBase()
        {
            switch (this.RepairType)
            {
                case RepairType.Color:
                    break;
                case RepairType.System:
                    break;
                case RepairType.Photo:
                    // 获取 photovm
                    return _gotoRepairVMBase;
                case RepairType.Video:
                    // 获取 vidoe vm
                    // 先发送给 vm 响应 往 预览页面跳 
                    return _gotoRepairVMBase;
                case RepairType.Word:
                    break;
                case RepairType.EXCEL:
                    break;
                case RepairType.PPT:
                    break;
                case RepairType.Email:
                    break;
                case RepairType.Zip:
                    break;
                case RepairType.Audio:
                    break;
                case RepairType.PDF:
                    break;
                default:
                    break;
            }
            return null;
        }
        /// <summary>
        /// 该账户的历史记录列表
        /// </summary>
        public ObservableCollection<FileRepair> HistoryFiles => _vms;


        private void HistoryFiles_OnCollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
        {
            switch (e.Action)
            {
                case NotifyCollectionChangedAction.Add:
                // Replace is handled like Add: only the new items are queued, and the replaced
                // ones are not detached here.
                case NotifyCollectionChangedAction.Replace:
                    // 增删改查
                    AttachRepairEntitySubscriptions(e.NewItems);
                    break;
                case NotifyCollectionChangedAction.Remove:
                    DetachRepairEntitySubscriptions(e.OldItems?.Cast<FileRepair>());
                    break;
                case NotifyCollectionChangedAction.Reset:
                    // Reset carries no OldItems, so the entity map is the source of what to
                    // detach; ToList takes a snapshot of its values before detaching.
                    DetachRepairEntitySubscriptions(_historyFileMap.Values.ToList());
                    break;
            }

            // Runs after every change, so a reload of N records recomputes the filter and the
            // totals N + 1 times: once for the Reset and once for each Add.
            UpdateHasMoreHistoryAndNotify();
            RefreshFilteredHistoryFiles();
            UpdateCheckedStateAndCount();
        }

        /// <summary>
        /// Adds are not attached at once. Items go into _repairEntitiesPendingAttach and the timer
        /// restarts, so a burst of adds ends in one AttachPendingRepairEntities call 200 ms after
        /// the last add; adds at 0, 50 and 120 ms give a single Tick at about 320 ms.
        /// </summary>
        private void AttachRepairEntitySubscriptions(System.Collections.IEnumerable items)
        {
            if (items == null)
            {
                return;
            }

            // The foreach casts each item to FileRepair, so an item of any other type throws
            // InvalidCastException.
            foreach (FileRepair file in items)
            {
                _repairEntitiesPendingAttach.Add(file);
            }

            _attachDebounceTimer?.Stop();
            _attachDebounceTimer?.Start();
        }

        private void DetachRepairEntitySubscriptions(IEnumerable<FileRepair> items)
        {
            if (items == null)
            {
                return;
            }

            foreach (FileRepair file in items)
            {
                // Removing the row from the pending set first stops a row deleted within the 200
                // ms window from being attached later.
                _repairEntitiesPendingAttach.Remove(file);
                UnsubscribeRepairEntity(file);
            }
        }

        private void EntityIsCheckedChanged(object? sender, PropertyChangedEventArgs e)
        {
            // 更新 checked 状态
            if (e.PropertyName != nameof(FileRepair.IsChecked))
            {
                return;
            }

            if (sender is not FileRepair file)
            {
                return;
            }

            // A null IsChecked matches neither case and leaves checkedSet as it is.
            switch (file.IsChecked)
            {
                case true:
                    checkedSet.Add(file);
                    break;
                case false:
                    checkedSet.Remove(file);
                    break;
            }

            // Uses the lighter sync, which sets IsCheckedAll only to true or false, never to null
            // as UpdateCheckedStateAndCount can.
            SyncIsCheckedAllFromVisible();
        }


        // 显示 loading
        private void ShowLoading()
        {
            this.IsShow = false;
        }
        // 隐藏 loading

        private void HideLoading()
        {
            this.IsShow = true;
        }

        // 前往指定的修复项
        private void ExecuteGoToRepairMethod(object param)
        {
            // The param is ignored; with no linked repair VM the command does nothing.
            this._gotoRepairVMBase?.ExecuteHideHistoryRepairList.Execute();
        }

        /// <summary>
        /// 执行导出逻辑
        /// </summary>
        /// <param name="files"></param>
        /// <param name="isRadio"></param>
        /// <param name="historySource"></param>
        private void ExportFile(List<FileRepair> files, bool isRadio, string historySource)
        {


            // An empty list shows the no-selection prompt before any dialog opens.
            int selectCount = files.Count;
            if (selectCount <= 0) // 验证数据
            {
                ShowMessageInfo(LanguageManager.Message.ResourceManager.GetString("Common_PromptNoItemSelected"));
                return;
            }

            var title = LanguageManager.Message.ResourceManager.GetString("Photo_SelectFolder_ToastMessageId73");
            // 打开文件夹对话框
            var openFolderDialog = new OpenFolderDialog { Title = title };


            // Cancelling the folder dialog ends the export with no analytics and no message.
            if (openFolderDialog.ShowDialog() != true)
            {
                return;
            }

            var exportPath = openFolderDialog.FolderName;
            // ToDictionary keys on the FileRepair instance, so the same record appearing twice in
            // files throws ArgumentException.
            Dictionary<FileRepair, string> srcFiles = files.ToDictionary(x => x, s => s.AvailableFilePath);
            Dictionary<FileRepair, string> destFiles = new Dictionary<FileRepair, string>();

            // Each destination path starts empty; the same destFiles dictionary is handed to
            // ShowPanelPreview and to ExportRepairedFiles.
            files.ForEach(x => destFiles.Add(x, ""));
            if (isRadio)
            {
                // A single export logs the name of its only record; a multi-file export logs one
                // event without names.
                GA4DHelper.History_Export(srcFiles.First().Key.FileName);
            }
            else
            {
                GA4DHelper.History_Export_All();
            }

            // Select is deferred, so these rows are built only when ShowPanelPreview enumerates
            // them. The date uses the fixed 24-hour pattern shown, and the last column is each
            // file's own SelectedExportConvertFormat name, while the export itself uses
            // selectedAllExportConvertFormat for every file.
            var contexts = files.Select(x => new List<object>() {
                                x.FileName,
                                x.FileSize,
                                x.RepairDateTime.ToString("yyyy-MM-dd HH:mm:ss"),
                                x.Duration,
                                Enum.GetName(typeof(RepairExportConvertFormat), x.SelectedExportConvertFormat),
                            });

            ShowPanelPreview(destFiles, destFiles, isRadio, contexts);
            if (isRadio) // 单选 导出图片
            {
                // A single export returns here without the summary toast.
                ExportRepairedFiles(destFiles, selectedAllExportConvertFormat, exportPath, files);
                return;
            }

            // 多选 导出图片
            string mess = LanguageManager.Message.ResourceManager.GetString("Common_PromptNoItemSelected");
            var file = files.FirstOrDefault();
            if (file != null)
            {
                FileRepairTypeMessage row = FileRepairMgr.GetRepairTypeMessage(file.RepairType);
                // The toast gives the count and the type of the first file only; 3 files whose
                // first is a photo format the success message with 3 and that type's desc.
                mess = string.Format(LanguageManager.Message.ResourceManager.GetString("RepairVMBase_FilesRepairedSuccessfully_MessageId2"),
                    files.Count,
                    row.desc);
            }

            ExportRepairedFiles(destFiles, this.selectedAllExportConvertFormat, exportPath, files);
            ShowMessageInfo(mess);
        }

        /// <summary>
        /// 当前类型筛选下、且在「仅显示有有效文件的行」策略下会参与列表的记录
        /// </summary>
        private List<FileRepair> GetVisibleHistoryFiles()
        {
            // Must apply the same two conditions as the predicate in ApplyHistoryFilter, since the
            // totals and check-all work from this list while the grid shows the view. A null
            // filter or the «All» item passes every type, and in the Sidebar source rows with an
            // empty AvailableFilePath drop out.
            var filter = _selectedHistoryTypeFilter;
            return HistoryFiles.Where(e =>
                    filter?.RepairType == null
                    || e.RepairType == filter.RepairType.Value)
                .Where(e => _historySource != HistorySourceSidebar
                || !string.IsNullOrEmpty(e.AvailableFilePath))
                ?.ToList();
        }

        /// <summary>
        /// 根据当前筛选与策略刷新 FilteredHistoryFiles 的绑定列表
        /// </summary>
        private void RefreshFilteredHistoryFiles()
        {
            // Installs the predicate, re-runs it over the view, then raises the more-history state
            // again.
            ApplyHistoryFilter();
            this.FilteredHistoryFiles?.Refresh();
            NotifyMoreHistoryVisible();
        }

        private void ApplyHistoryFilter()
        {
            // If OnPageLoaded or OnPageUnLoaded dropped the view, it is fetched again here before
            // the predicate is set.
            if (this._filteredHistoryFiles == null)
            {
                IList committedFiles = this.HistoryFiles;
                this.FilteredHistoryFiles = CollectionViewSource.GetDefaultView(committedFiles) as ICollectionView;
            }

            if (this.FilteredHistoryFiles == null)
            {
                return;
            }

            // The closure reads _selectedHistoryTypeFilter and _historySource each time it is
            // evaluated, so a change to either takes effect on the next Refresh without installing
            // a new predicate.
            this.FilteredHistoryFiles.Filter = (x) =>
            {
                if (x is not FileRepair entity)
                {
                    return false;
                }

                if (_historySource == HistorySourceSidebar
                    && string.IsNullOrEmpty(entity.AvailableFilePath))
                {
                    return false;
                }

                var f = this._selectedHistoryTypeFilter;
                if (f?.RepairType == null)
                {
                    return true;
                }

                return entity.RepairType == f.RepairType.Value;
            };
        }

        /// <summary>
        /// 根据仓库中真实的选中集合同步 IsCheckedAll 和 CheckedCount
        /// </summary>
        private void UpdateCheckedStateAndCount()
        {

            List<FileRepair> visibleRepairs = GetVisibleHistoryFiles();
            int visibleRepairCount = visibleRepairs.Count();

            if (visibleRepairCount <= 0) // 数量为 0 ，都不被选中
            {
                this.IsCheckedAll = false;
                this.CheckedCount = 0;
                return;
            }

            // 与可见行做交集，避免「已隐藏行」仍在 checkedSet 里导致统计不对
            int selCount = visibleRepairs.Count(x => x.IsChecked == true);

            this.CheckedCount = selCount;
            // With 4 visible rows, 0 checked gives false, 1 gives null, 2 or 3 give false, and 4
            // give true; with a single visible row that is checked, the result is null, not true.
            switch (selCount)
            {
                case 0:
                    this.IsCheckedAll = false;
                    break;
                case 1:
                    this.IsCheckedAll = null;
                    break;
                default:
                    {
                        var bl = selCount == visibleRepairCount;
                        this.IsCheckedAll = bl;
                        break;
                    }
            }

        }

        /// <summary>
        /// 根据当前列表中可见项的实际选中状态，开关 isCheckedAll
        /// 轻量同步：直接扫描可见项的实际选中状态，不依赖 checkedSet
        /// </summary>
        private void SyncIsCheckedAllFromVisible()
        {
            var visibleItems = GetVisibleHistoryFiles();
            // The Count > 0 guard matters because All is true on an empty sequence; with no
            // visible rows the header stays false.
            bool isAllVisible = visibleItems.Count > 0 && visibleItems.All(x => x.IsChecked == true);
            this.CheckedCount = visibleItems.Count(x => x.IsChecked == true);
            this.IsCheckedAll = isAllVisible;
        }

        private ICollectionView _filteredHistoryFiles;

        private List<FileRepair> innerInitData()
        {
            //底部「查找更多历史文件」：列表现在自动显示所有修复类型
            if (_historySource == HistorySourceHomeBottom)
            {
                return this.getUserFilteredFileRepairList();
            }

            var repairEntities = this.getUserFilteredFileRepairList();
            return repairEntities;
        }



        private List<FileRepair> getUserFilteredFileRepairList()
        {
            try
            {
                // In the Sidebar source only the records of this page's RepairType from
                // RepairHistoryStore are returned; every other source gets the full list from
                // FileRepairMgr.GetAll.
                var allData = FileRepairMgr.GetAll();

                //侧边栏：该类型有效文件列表，只包含同类型文件
                if (_historySource == HistorySourceSidebar)
                {
                    List<FileRepair> items = RepairHistoryStore.Instance.GetFiles(RepairType).ToList();

                    return items;
                }

                return allData;
            }
            catch (Exception e)
            {
                // Any load failure is reported and gives an empty list, so the page shows no rows
                // instead of throwing.
                MonitorSDKWraper.OnError(e);
                return new List<FileRepair>();
            }

        }




        private void NotifyMoreHistoryVisible()
        {
            // Raises IsShowGoToRepair again without changing it, then updates the more-history
            // state.
            this.OnPropertyChanged(nameof(IsShowGoToRepair));
            UpdateHasMoreHistoryAndNotify();

        }

        /// <summary>
        /// In the Home_Bottom source the selected type filter wins, falling back to this page's
        /// RepairType when «All» (null) is selected; other sources use RepairType.
        /// </summary>
        private RepairType GetSortHistoryType()
        {
            if (_historySource == HistorySourceHomeBottom)
            {
                return SelectedHistoryTypeFilter?.RepairType ?? RepairType;
            }

            return RepairType;
        }

        private void RefreshCenterContent()
        {
            UpdateHasMoreHistoryAndNotify();
        }





        private void ExecuteOpenPreviewMethod(object param)
        {
            if (param is not FileRepair fileRepair)
            {
                return;
            }

            OpenPreview(fileRepair);
        }



        public void OpenPreview(FileRepair file,
            string historySource = HistorySourceRepairSidebar)
        {
            if (file == null)
            {
                return;
            }

            // The extension comes from the repaired file and is lowercased, so C:\a\B.JPG gives
            // .jpg; an empty AvailableFilePath gives an empty extension.
            var ext = string.IsNullOrEmpty(file.AvailableFilePath)
                ? string.Empty
                : Path.GetExtension(file.AvailableFilePath).ToLowerInvariant();
            // Extensions listed in NeedShownExitArr, and records with no repaired path, skip every
            // check below and go straight to GotoPreviewPage.
            if (!string.IsNullOrEmpty(ext) && !NeedShownExitArr.Contains(ext))
            {
                // Checks run in order: never repaired, then source file gone, then repaired file
                // gone; the first one that fails shows its message and stops the preview.
                if (FileRepairHelper.IsTryRepair(file) == false)
                {
                    ShowMessage(LanguageManager.Message.ResourceManager.GetString("RepairVMBase_FileInvalid_PleaseRepairFirst"));
                    return;
                }
                else if (File.Exists(file.FilePath) == false)
                {
                    ShowMessageInfo(LanguageManager.Message.ResourceManager.GetString("RepairVMBase_OriginalFileLost_ForbidPreview_MessageId1"));
                    return;
                }
                else
                {
                    if (File.Exists(file.FilePath) == false)
                    {
                        ShowMessageInfo(LanguageManager.Message.ResourceManager.GetString("RepairVMBase_CurrentFileExistsBeforeRepair_TipsMessages"));
                    }

                    else
                    {
                        if (File.Exists(file.AvailableFilePath) == false)
                        {
                            ShowMessageInfo(LanguageManager.Message.ResourceManager.GetString("RepairVMBase_RepairedFileAccidentallyDeleted_ReRepair_MessageId9"));
                            return;
                        }

                        GotoPreviewPage(historySource, file);
                        return;
                    }
                }

                return;
            }


            GotoPreviewPage(historySource, file);
        }

        private void GotoPreviewPage(string historySource, FileRepair fileRepair)
        {
            string orignPath = fileRepair.FilePath;
            string fixFile = fileRepair.AvailableFilePath;

            // When the repaired path equals the source path and no repair was attempted, there is
            // no repaired file to show, so the upgrade message replaces the preview.
            if (orignPath == fixFile && !FileRepairHelper.IsTryRepair(fileRepair))
            {
                ShowMessageInfo(LanguageManager.Message.ResourceManager.GetString("RepairVMBase_FileRepairFailed_Upgrade_MessageId5"));
                return;
            }

            // Otherwise only the preview context for this record is saved; historySource plays no
            // part here.
            SaveHistoryPreviewContext(fileRepair);
        }




        private void ShowSelectConvertFormat(List<FileRepair> orign, Boolean isrd)
        {

            var title = LanguageManager.Message.ResourceManager.GetString("Common_SelectExportPath_MessageBoxTitle");
            // 打开文件夹对话框
            var openFolderDialog = new OpenFolderDialog { Title = title };

            if (openFolderDialog.ShowDialog() != true)
            {
                return;
            }

            string folderPath = openFolderDialog.FolderName;
            // The convert-format popup event is raised only after a folder was picked, and before
            // the empty-path check.
            GlobalEvent.RaiseCommand(CommandKey.OnShowExportConvertPop);
            if (string.IsNullOrEmpty(folderPath))
            {
                return;
            }

            ShowMessageInfo(LanguageManager.Message.ResourceManager.GetString("Photo_InProgress_PleaseWaitAndDoNotGoBack_MessageId68"));

        }

        /// <summary>
        /// Maps a repair type to its analytics name; Audio, Email and any type not listed give
        /// null.
        /// </summary>
        private string GetHistoryRepairGAName(RepairType res)
        {
            switch (res)
            {
                case RepairType.Word: return GAConstValue.History_Repair_Word;
                case RepairType.EXCEL: return GAConstValue.History_Repair_Excel;
                case RepairType.PPT: return GAConstValue.History_Repair_PPT;
                case RepairType.Photo: return GAConstValue.History_Repair_Photo;
                case RepairType.Video: return GAConstValue.History_Repair_Video;
                case RepairType.System: return GAConstValue.History_Repair_System;
                case RepairType.Color: return GAConstValue.History_Repair_Color;
                case RepairType.Zip: return GAConstValue.History_Repair_Zip;
                case RepairType.PDF: return GAConstValue.History_Repair_Pdf;
                default:
                    return null;
            }
        }

        private void HandleRepairFailed(FileRepair file, string historySource)
        {
            GA4DHelper.GaEvent_FileButtonRepairFailed("", "", file.FilePath, file.RepairType.ToString(), historySource);
            // The failure message is formatted with a count of 1, and the FAQ text is appended to
            // it.
            string mess = string.Format(LanguageManager.Message.ResourceManager.GetString("RepairVMBase_FilesRepairFailed_MessageId4"),
                1);
            string messageContent = mess + LanguageManager.Message.ResourceManager.GetString("PhotosRepairVMBase_FAQContent_MessageId61");

            string title = LanguageManager.Common.ResourceManager.GetString("Common_MessageBoxTitle");
            // Three buttons give results 0, 1 and 2: 1 opens the Link_FAQURL setting, read with
            // string.Empty as its default, 2 opens the feedback window, and 0 does nothing.
            var buttons = new[] { LanguageManager.Message.ResourceManager.GetString("Common_MBCancel"), LanguageManager.Message.ResourceManager.GetString("PhotosRepairVMBase_FAQ_MessageBoxButton"), LanguageManager.Message.ResourceManager.GetString("Common_MBOK") };
            var result = CustomMessageBox.ShowTs(messageContent, title, buttons);

            if (result == 1)
            {
                // 前往帮助中心
                Utils.LoadTxFormSafeUrl(AppConfigHelper.Instance.GetAppSettingValue("Link_FAQURL", string.Empty));
            }
            else if (result == 2)
            {
                // 反馈
                FeedbackHelper.ShowFeedback((long)FeedbackProduct.FendaToFileRepair);
            }
        }

        private void SaveExportSuccessLog(string newFilePath, string fileName, string fileSize, string fileFormat)
        {
            // Writes one Info line on the class logger with the name, size, format and
            // destination.
            NLog.LogManager.GetCurrentClassLogger().Info($"Exported {fileName} ({fileSize}, {fileFormat}) to {newFilePath}");
        }

        private void ConfirmRemoveHistory()
        {
            string messageContent = LanguageManager.Message.ResourceManager.GetString("Photo_LosingTips_MessageId74");
            string title = LanguageManager.Common.ResourceManager.GetString("Common_MessageBoxTitle");
            var buttons = new[] { LanguageManager.Message.ResourceManager.GetString("Common_MBCancel"), LanguageManager.Message.ResourceManager.GetString("Common_MBOK") };
            // Only OK (result 1) goes on; unloading first detaches the collection handler, and
            // dropping the manager event afterwards stops later record changes from reaching this
            // VM.
            var result = CustomMessageBox.ShowTs(messageContent, title, buttons);
            // 1 表示 OK 按钮被点击，其他值表示取消
            if (result != 1)
            {
                return;
            }

            //然后移除
            OnPageUnLoaded();
            // 移除时 防止时历史界面重新加载数据 导致显示成功按钮错误
            FileRepairMgr.Event -= FileRepairs_OnValueChanged;
        }

        private void HistoryPreviewViewModel_UpdateUI()
        {
            // Full reload, the same path used after add and delete.
            OnPageLoaded();
        }
    }
}
