/*
 * Runs the advanced repair step for a list of files, where the repair is sent to a cloud service
 * instead of being done locally. LoadedPage and the file-replace event both feed
 * ReloadRepairFromList, which picks the file to repair, adds a new entry if needed, and marks
 * which entries share its format. GoNextPage then either hands the file straight to Core.Repair or
 * builds the next view model that collects sample or setting data. The upload path runs
 * UploadFileDelay into CheckAdvancedRepairStatus, which polls the service at growing intervals
 * until progress reaches 100. These methods share and rewrite the RepairListObserCltn entries,
 * RepairFile, ExampleFile and the page's RepairStatus.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Net.Http;
using TS.MvvmLight;
using TS.MvvmLight.Command;
using System.IO;
using Windows4FendaToFileRepair.Models;
using System.Windows.Threading;
using System.Threading;
using Windows4FendaToFileRepair.Helper;
using Windows4FendaToFileRepair.Converters;

namespace Windows4FendaToFileRepair.ViewModels
{
    /// <summary>
    /// 高级修复，如重建文件头等需要上传文件到服务器端修复
    /// </summary>
    public partial class AdvancedRepairVM : ViewModelBase
    {
        #region 属性
        /// <summary>
        /// 加载页面
        /// </summary>
        public DelegateCommand ExecuteLoaded { get; private set; } = new DelegateCommand();
        /// <summary>
        /// 卸载页面
        /// </summary>
        public DelegateCommand ExecuteUnLoaded { get; private set; } = new DelegateCommand();
        /// <summary>
        /// 关闭按钮
        /// </summary>
        public DelegateCommand ExecuteClose { get; private set; } = new DelegateCommand();
        /// <summary>
        /// 选中相同格式的文件进行匹配
        /// </summary>
        public DelegateCommand ExecuteSelectedMatchFile { get; private set; } = new DelegateCommand();
        /// <summary>
        /// 执行高级修复命令
        /// </summary>
        public DelegateCommand ExecuteAdvancedRepair { get; private set; } = new DelegateCommand();
        /// <summary>
        /// 获取提示信息
        /// </summary>
        public DelegateCommand ExecuteGetTip { get; private set; } = new DelegateCommand();
        /// <summary>
        /// 下一步
        /// </summary>
        public DelegateCommand ExecuteNextStep { get; private set; } = new DelegateCommand();
        /// <summary>
        /// 改变实例文件的点击事件
        /// </summary>
        public DelegateCommand ExecuteChangeExample { get; private set; } = new DelegateCommand();
        /// <summary>
        /// 修复的对象文件
        /// </summary>
        public FileRepair RepairFile { get; set; }
        /// <summary>
        /// 实例文件
        /// </summary>
        public FileRepair ExampleFile { get; set; }
        /// <summary>
        /// 修复文件的格式类型
        /// </summary>
        public RepairType RepairType { get; set; }
        /// <summary>
        /// 是否进行高级修复
        /// </summary>
        public bool IsTryAdvanceRepair { get; set; } = true;
        /// <summary>
        /// 修复相同的格式文件的格式
        /// </summary>
        public string RepairMatchFile { get; set; }
        /// <summary>
        /// 匹配所有格式的文件
        /// </summary>
        public bool IsMatchAll { get; set; } = true;
        /// <summary>
        /// 高级修复类型
        /// </summary>
        public AdvanceRepairType AdvanceRepairType { get; set; }
        /// <summary>
        /// 视频高级修复方式中，是否选中一样的修复方式
        /// </summary>
        public bool IsSamePath { get; set; } = true;
        /// <summary>
        /// 是否需要进行高级修复
        /// </summary>
        public bool IsNeedAdvanceRepair { get; set; } = true;
        /// <summary>
        /// 是否只修复一个文件
        /// </summary>
        public bool IsSingle { get; set; } = true;
        /// <summary>
        /// 设置特征值所需页面
        /// </summary>
        public RepairVMBase RepairVm { get; set; }
        /// <summary>
        /// 视频高级修复
        /// </summary>
        public AdvanceVideoRepair AdvanceVideoRepair { get; set; }

        /// <summary>
        /// 取消修复
        /// </summary>
        private CancellationTokenSource CancelToken { get; set; }

        /// <summary>
        /// 高级修复时间
        /// </summary>
        private DateTime AdvanceRepairTime { get; set; }
        #endregion

        #region 方法

        /// <summary>
        /// 构造函数
        /// </summary>
        public AdvancedRepairVM()
        {
            // The handler reruns ReloadRepairFromList with the replaced paths, so RepairFile,
            // ExampleFile and the per-entry format flags are rebuilt from the new list.
            FileService.Instance.FileFormatReplaceEvent += Instance_FileFormatReplaceEvent;
        }

        /// <summary>
        /// 文件被覆盖后重新的高级修复事件
        /// </summary>
        void Instance_FileFormatReplaceEvent(List<string> list)
        {
            // Only the first path of the list matters, and an empty list makes
            // ReloadRepairFromList return without changing anything.
            ReloadRepairFromList(list);
        }

        /// <summary>
        /// 加载页面
        /// </summary>
        private void LoadedPage()
        {
            //按照页面传来的类型
            this.AdvanceRepairType = Core.AdvanceRepairType;
            // The mode is copied from Core first because ReloadRepairFromList and AddRepairFile
            // branch on it. For video, the advanced attempt is allowed only for paid or trial
            // licences, and GoNextPageView later uses this value to decide whether to hand the
            // file straight to Core.Repair.
            if (this.AdvanceRepairType == AdvanceRepairType.Video)
            {
                IsTryAdvanceRepair = (LicenseVM.IsPaid || LicenseVM.IsTrial);//无试用或者过期的用户直接进入高级修复
            }

            //无网络状态则提示
            if (!SoftwareHelper.CheckNetWork())
            {
                // Only an OK answer closes the page. Any other dialog result lets loading go on
                // while offline.
                MsgBoxResult result = CommonMsgBox.ShowOk(CommonLib.GetString("NoNetWork2"), CommonLib.GetString("Tip"));
                if (result == MsgBoxResult.YesOrOk)
                {
                    CloseAdvanceRepair();
                    return;
                }
            }

            //判断是否已经修复过一次，若有则自动定位下一步,若未修复过则赋值
            if (RepairListObserCltn == null || RepairListObserCltn.Count <= 0)
            {
                // With nothing in RepairListObserCltn there is no file to pick, so the page is
                // closed, and CloseAdvanceRepair also switches Core back to its default page.
                Core.LogInfo("No File Need Deep Repair, Cancel Deep Repair!");
                CloseAdvanceRepair();
                return;
            }
            // Every path is passed in, but only the first one is used, so the entry at the head of
            // the list sets the format being repaired.
            ReloadRepairFromList(RepairListObserCltn.Select(p => p.Path).ToList());

            //根据选中的文件初始化状态
            if (RepairFile == null || RepairFile.Equals(this.ExampleFile))
            {
                // A null RepairFile, or one equal to the example, means there is no separate
                // example yet, so the page starts at the File step. Otherwise it starts at
                // RepairExample.
                this.RepairStatus = RepairStatus.File;
            }
            else
            {
                this.RepairStatus = RepairStatus.RepairExample;
            }

            //如果状态state不是全新或者取消或者修复，原先的Repair类的状态需改变为已上传
            if (this.RepairStatus != RepairStatus.Fresh && this.RepairStatus != RepairStatus.Cancel && this.RepairStatus != RepairStatus.Repair && this.RepairStatus != RepairStatus.File)
            {
                // Right after the branch above, the status is either File or RepairExample, so
                // this only holds for RepairExample, which is moved on to Upload.
                this.RepairStatus = RepairStatus.Upload;
            }
            if (RepairFile != null)
            {
                // The chosen file itself is marked Upload here, whichever step the page status
                // ended on.
                RepairFile.RepairStatus = RepairStatus.Upload;
            }

            if (IsTryAdvanceRepair)
            {
                // When GoNextPageView does not take the video shortcut, Fresh sends it to the
                // SetupPhotoDimension view model.
                this.RepairType = RepairType.Fresh;
            }

            //DeepRepair
            if (!string.IsNullOrEmpty(RepairFile?.Path) && this.RepairStatus == RepairStatus.File)
            {
                // A file with a real path that is still at the File step skips user input and goes
                // straight on to GoNextPage.
                GoNextPage();
            }
        }

        /// <summary>
        /// 通过数据库重新加载修复文件
        /// </summary>
        private void ReloadRepairFromList(List<string> list)
        {
            // Only the head of the list is looked at.
            string fileName = list.FirstOrDefault();
            if (fileName == null)
            {
                // An empty list leaves RepairFile, ExampleFile and every entry untouched.
                return;
            }
            else if (fileName.Contains("Repaired\\"))
            {
                // Paths under a "Repaired\" folder are mapped back through FileService, so the
                // format lookup and the entry match use the path it returns rather than the
                // repaired copy.
                fileName = FileService.Instance.GetOriginalPath(fileName);
            }

            // The format name is the upper-case extension without its dot, so
            // "C:\docs\report.docx" gives "DOCX". A path with no extension gives an empty string,
            // which falls back to a default below.
            string repairName = Path.GetExtension(fileName)?.ToUpper()?.Trim('.');

            if (AdvanceRepairType == AdvanceRepairType.Video)
            {
                // Video matches by format only, so the first entry of that type becomes RepairFile
                // even if it is a different file from the one passed in.
                this.RepairFile = RepairListObserCltn.FirstOrDefault(p => p.FileType == repairName);
            }
            else
            {
                // Office matches by path containment instead. When an entry is found, its stored
                // FileType replaces the name taken from the extension.
                this.RepairFile = RepairListObserCltn.FirstOrDefault(p => p.Path.Contains(fileName));
                repairName = RepairFile?.FileType ?? repairName;
            }

            if (this.RepairFile == null)
            {
                if (AdvanceRepairType == AdvanceRepairType.Video)
                {
                    IsTryAdvanceRepair = (LicenseVM.IsPaid || LicenseVM.IsTrial);
                }
                // No match means the path is new to the list, so AddRepairFile appends it and sets
                // RepairFile and ExampleFile itself.
                AddRepairFile(fileName);
            }
            if (IsMatchAll)
            {
                // MatchAllExt runs before MatchSameTypeFiles, so the later pass can still override
                // the File or Repair status it sets on each entry.
                MatchAllExt();
            }

            if (AdvanceRepairType == AdvanceRepairType.Office)
            {
                //加载高级修复页面顶部的文件格式，并匹配相同格式的文件
                if (string.IsNullOrEmpty(repairName))
                {
                    // An empty name becomes DOC so the lookup and the header text always have a
                    // value. For example, a file named "notes" shows "DOC • " followed by the
                    // localized DOC type text.
                    repairName = "DOC";
                }
                this.RepairType = CommonLib.GetLocFileType(repairName);
                this.RepairMatchFile = $"{repairName} • {CommonLib.GetLocFileTypeString(this.RepairType)}";
                MatchSameTypeFiles();
            }
            else if (AdvanceRepairType == AdvanceRepairType.Video)
            {
                //加载高级修复页面顶部的文件格式，并匹配相同格式的文件
                if (string.IsNullOrEmpty(repairName))
                {
                    // Video falls back to MP4 and shows only the localized type text, without the
                    // extension prefix used for Office.
                    repairName = "MP4";
                }
                this.RepairType = CommonLib.GetLocVideoFileType(repairName);
                this.RepairMatchFile = CommonLib.GetLocVideoFileTypeString(this.RepairType);
                MatchSameTypeFiles();
            }
        }

        /// <summary>
        /// 重新设置文件状态
        /// </summary>
        private void ReSetExampleFileAndRepairFile(FileRepair file)
        {
            //There is a situation where we cancel the advance repair and the file status will be changed to upload.
            if (this.RepairFile != null && this.RepairFile.RepairStatus == RepairStatus.File)
            {
                // When RepairFile itself sits at File or RepairExample, that status replaces
                // whatever the page status was before.
                this.RepairStatus = RepairStatus.File;
            }
            if (this.RepairFile != null && this.RepairFile.RepairStatus == RepairStatus.RepairExample)
            {
                this.RepairStatus = RepairStatus.RepairExample;
            }
            // Fresh, Cancel and Repair are pushed down to RepairFile as they stand. Any other page
            // status moves both the page and RepairFile to Upload. RepairFile must be non-null
            // here, since both branches write to it.
            if (this.RepairStatus == RepairStatus.Fresh || this.RepairStatus == RepairStatus.Cancel ||
                this.RepairStatus == RepairStatus.Repair)
            {
                this.RepairFile.RepairStatus = this.RepairStatus;
            }
            else
            {
                this.RepairStatus = RepairStatus.Upload;
                this.RepairFile.RepairStatus = RepairStatus.Upload;
            }
            // The example is replaced only after the statuses are settled, so the checks above
            // never look at the new example.
            this.ExampleFile = file;
        }

        /// <summary>
        /// 关闭高级修复
        /// </summary>
        private void CloseAdvanceRepair()
        {
            // The list is reset only when advanced repair is needed and more than one file is
            // involved. With the defaults (IsSingle true) this block is skipped and only the page
            // switch below runs.
            if (IsNeedAdvanceRepair && !IsSingle)
            {
                RepairListObserCltn.ForEach(p =>
                {
                    //并非修复过的文件状态设置为原始文件状态
                    if (p.RepairStatus != RepairStatus.Repair && !p.Equals(this.ExampleFile))
                    {
                        // Repaired entries keep Repair and the example keeps its status. Every
                        // other entry goes back to File, and all entries lose the restart flag.
                        p.RepairStatus = RepairStatus.File;
                    }

                    p.IsReStartAdvanceRepair = false;
                });

                //原先是恢复已修复的文件，之后的状态需设置为已修复
                RepairListObserCltn.Where(p => p.RestStatus == RepairStatus.Restore).ToList()
                .ForEach(p =>
                {
                    // Entries that were being restored return to Repair in both RepairStatus and
                    // RestStatus, and their preview image is cleared.
                    p.Base64Image = null;
                    p.RepairStatus = RepairStatus.Repair;
                    p.RestStatus = RepairStatus.Repair;
                });
            }
            // The default page is shown in every case, including the early exits from LoadedPage.
            Core.DefaultPage();
        }

        /// <summary>
        /// 匹配所有格式
        /// </summary>
        private void MatchAllExt()
        {
            // Each non-restoring entry is first flagged for a restart, and the flag is cleared
            // only for entries that match below, so entries that don't match stay flagged.
            RepairListObserCltn.ForEach(p =>
            {
                if (p.RepairStatus != RepairStatus.Restore)
                {
                    p.IsReStartAdvanceRepair = true;
                    string ext = FileService.Instance.GetFileExtensionName(p.Path);
                    // An entry matches when it has an extension, RepairFile exists, and either
                    // RepairFile has no path (so every entry with an extension matches) or the
                    // extension equals RepairFile.FileType exactly. For example, with FileType
                    // "MP4" an entry named "MP4" becomes File, while "MOV" keeps its old status.
                    if (!string.IsNullOrEmpty(ext) && RepairFile != null &&
                        (string.IsNullOrEmpty(RepairFile.Path) ||
                         !string.IsNullOrEmpty(RepairFile.FileType) && ext.Equals(RepairFile.FileType)))
                    {
                        p.FileType = ext;
                        p.OriginalFileType = ext;
                        p.RepairStatus = RepairStatus.File;
                        p.IsReStartAdvanceRepair = false;
                    }

                }
                else
                {
                    // Restoring entries are not matched. They are put back to Repair with their
                    // preview image dropped.
                    p.Base64Image = null;
                    p.RepairStatus = RepairStatus.Repair;
                }
            });
        }

        /// <summary>
        /// 添加新的文件格式
        /// </summary>
        /// <param name="filePath">新的实例文件的路径</param>
        private void AddRepairFile(string filePath)
        {
            if (!string.IsNullOrEmpty(filePath))
            {
                // The new entry starts Fresh. Its checked state and status text depend on errors
                // already present in the list.
                FileRepair temp = new FileRepair { Path = filePath, RepairStatus = RepairStatus.Fresh };
                string status = CommonLib.GetString("Pending");
                switch (AdvanceRepairType)
                {
                    case AdvanceRepairType.Video:
                        // For video, a server-busy entry anywhere in the list, a wrong-file error
                        // on any entry, or no-corruption errors on every entry leave the new file
                        // unchecked with the "OutOfMemory" text.
                        var isChecked = true;
                        //服务器繁忙则单次修复无法选择
                        if (RepairListObserCltn.Any(p => p.RepairStatus == RepairStatus.ServerBusyError))
                        {
                            isChecked = false;
                            status = CommonLib.GetString("OutOfMemory");
                        }
                        else if (RepairListObserCltn.Any(p => p.ErrorCode == "UserError.WrongFile") ||
                       RepairListObserCltn.All(p => p.ErrorCode == "UserError.NoCorruptionError"))
                        {
                            // All returns true on an empty list, so with no entries the new video
                            // file is added unchecked.
                            isChecked = false;
                            status = CommonLib.GetString("OutOfMemory");
                        }
                        temp.IsChecked = isChecked;
                        temp.Status = status;
                        break;
                    // Office blocks the new entry on a server-busy or maximum-Office error
                    // anywhere in the list; otherwise it is checked and pending.
                    case AdvanceRepairType.Office:
                    default:
                        //服务器繁忙则单次修复无法选择
                        if (RepairListObserCltn.Any(p =>
                            p.RepairStatus == RepairStatus.ServerBusyError || p.RepairStatus == RepairStatus.MaxOfficeError))
                        {
                            temp.IsChecked = false;
                            temp.Status = CommonLib.GetString("OutOfMemory");
                        }
                        else
                        {
                            temp.IsChecked = true;
                            temp.Status = CommonLib.GetString("Pending");
                        }
                        break;
                }

                // The entry is added before RepairFile is chosen. Because it was created Fresh,
                // the match-all search below can only return some other entry already at File.
                RepairListObserCltn.Add(temp);

                //不匹配相同格式的文件时，打开该文件的实例文件信息
                if (!IsMatchAll)
                {
                    // Without match-all, the new file itself is repaired. With match-all, the
                    // first entry at File is chosen instead, and that may be null.
                    RepairFile = temp;
                }
                else
                {
                    RepairFile = RepairListObserCltn.FirstOrDefault(p => p.RepairStatus == RepairStatus.File);
                }

                if (RepairFile == null)
                {
                    // When no File entry exists, a separate FileRepair with the same path becomes
                    // the example. It is not the object added to RepairListObserCltn, so status
                    // changes on one do not show on the other.
                    switch (AdvanceRepairType)
                    {
                        case AdvanceRepairType.Video:
                            // For video the licence check runs again, so the example is checked
                            // only when paid or trial use allows the attempt and the earlier
                            // entry's text is not the localized "Failed".
                            IsTryAdvanceRepair =
                                (LicenseVM.IsPaid || LicenseVM.IsTrial);//无试用或者过期的用户直接进入高级修复
                            temp = new FileRepair
                            {
                                Path = filePath,
                                RepairStatus = RepairStatus.Fresh,
                                IsChecked = this.IsTryAdvanceRepair && !temp.Status.Equals(CommonLib.GetString("Failed"))
                            };
                            break;
                        case AdvanceRepairType.Office:
                        default:
                            temp = new FileRepair
                            {
                                Path = filePath,
                                RepairStatus = RepairStatus.Fresh,
                                IsChecked = !temp.Status.Equals(CommonLib.GetString("Failed"))
                            };
                            break;
                    }
                    this.ExampleFile = temp;
                }
                else
                {
                    // Otherwise the list entry itself becomes ExampleFile, after the page and
                    // RepairFile statuses are brought into line.
                    ReSetExampleFileAndRepairFile(temp);
                }
            }
        }

        /// <summary>
        /// 匹配相同格式的文件
        /// </summary>
        private void MatchSameTypeFiles()
        {
            // Entries with a null path are skipped entirely.
            RepairListObserCltn.ForEach(p =>
            {
                if (p.Path != null)
                {
                    // Each entry's format comes from its extension name. When RepairType is
                    // Unknown, no entry counts as the same format, so every entry goes to the else
                    // branch.
                    if (this.RepairType != Models.RepairType.Unknown &&
                        CommonLib.GetLocFileTypeFromExtension(FileService.Instance.GetFileExtensionName(p.Path)) ==
                        this.RepairType)
                    {
                        // Same-format entries get the "HadBeenRepaired" text and the
                        // CanNotAdvanceRepair key unless their text already reads the localized
                        // "Repaired". All of them move to File without a restart flag.
                        if (p.Status != CommonLib.GetString("Repaired"))
                        {
                            p.Status = CommonLib.GetString("HadBeenRepaired");
                            p.StatusKey = StatusMessage.CanNotAdvanceRepair;
                        }
                        p.RepairStatus = RepairStatus.File;
                        p.IsReStartAdvanceRepair = false;
                    }
                    else
                    {
                        // Entries of other formats that are already repaired keep Repair with the
                        // image dropped. The rest go back to Fresh and are flagged to restart
                        // advanced repair.
                        if (p.RepairStatus == RepairStatus.Repair)
                        {
                            p.Base64Image = null;
                            p.IsReStartAdvanceRepair = false;
                        }
                        else
                        {
                            p.IsReStartAdvanceRepair = true;
                            p.RepairStatus = RepairStatus.Fresh;
                        }
                    }
                }
            });
        }

        /// <summary>
        /// 需求要求的延迟功能
        /// </summary>
        private async Task<FileRepair> UploadFileDelay(string file)
        {
            // The start time is used only for the elapsed-time log line at the end.
            DateTime start = DateTime.Now;
            //重新计算上传文件状态
            if (Core.FileUploading != null)
            {
                // An upload that is running or queued is moved aside: it is set to Upload and
                // marked unsortable, given a pausing or queued text, queued through FileService,
                // and the list is re-sorted. Core.FileUploading is cleared whenever it was
                // non-null.
                if (Core.FileUploading.StatusKey == StatusMessage.Uploading ||
                    Core.FileUploading.StatusKey == StatusMessage.UpLoadQueue)
                {
                    Core.FileUploading.CanSort = false;
                    Core.FileUploading.RepairStatus = RepairStatus.Upload;
                    if (Core.FileUploading.StatusKey == StatusMessage.Uploading)
                    {
                        Core.FileUploading.Status = CommonLib.GetString("Pausing");
                    }
                    else
                    {
                        Core.FileUploading.Status = CommonLib.GetString("InQueue");
                    }
                    Core.FileUploading.StatusKey = StatusMessage.UpLoadQueue;
                    //加入暂停列表
                    FileService.Instance.AddListToUploadQueue();
                    FileUtilsHelper.SortFileRepairUpAndList(FileUtilsHelper.FileUploadingTypeList);
                }
                Core.FileUploading = null;
            }
            // The check and a two-second delay run together, so the method takes at least two
            // seconds even when the check finishes at once. CancelToken must already be set,
            // because its token is read here and inside the check. An error thrown by the check
            // comes out of the await.
            Task<FileRepair> checkTask = CheckAdvancedRepairStatus(FileService.Instance.GetFile(file));
            await Task.WhenAll(
                checkTask,
                Task.Delay(TimeSpan.FromSeconds(2), CancelToken.Token)
            );
            // Awaiting the finished task again only fetches its result; it does not rerun the
            // check.
            FileRepair[] fileRepair = { await checkTask };
            Core.LogInfo($"After upload, Time costs : {(DateTime.Now - start).TotalSeconds.ToString()}");
            return fileRepair[0];
        }

        /// <summary>
        /// 通过查询是否高级修复成功状态修改文件状态
        /// </summary>
        private void ChangeFileStatusByAdvanceRepairStatus(FileRepair repair)
        {
            //查看是否匹配相同格式的文件
            string name = FileService.Instance.GetFileExtensionName(repair.Path);
            // Entries match when their FileType or OriginalFileType equals the extension name of
            // the repaired file. An empty extension changes nothing.
            if (!string.IsNullOrEmpty(name))
            {
                var file = RepairListObserCltn.Where(p => !string.IsNullOrEmpty(p.FileType) && (p.FileType.Equals(name) || p.OriginalFileType.Equals(name))).ToList();

                //匹配时可修复所有符合格式的文件
                if (!IsMatchAll)
                {
                    // Without match-all, the example is set to Upload and checked, and each
                    // matched entry is reset to a pending File entry carrying the repair id from
                    // the service.
                    this.ExampleFile.RepairStatus = RepairStatus.Upload;
                    this.ExampleFile.IsChecked = true;
                    file.ForEach(p =>
                    {
                        p.RepairStatus = RepairStatus.File;
                        p.RepairId = repair.RepairId;
                        p.Status = CommonLib.GetString("Pending");
                        p.StatusKey = StatusMessage.Pending;
                    });
                }
                else
                {
                    // With match-all, the repair id is copied to every entry in the list, whatever
                    // its format.
                    RepairListObserCltn.ForEach(p => p.RepairId = repair.RepairId);
                }
            }
        }

        /// <summary>
        /// 上传文件检查状态
        /// </summary>
        private async Task<FileRepair> CheckAdvancedRepairStatus(FileRepair repair, string fileId = null)
        {
            // A one-second pause before the first request.
            await Task.Delay(1000);


            // Office requests ask for a document fix in Office mode; every other request asks for
            // a video fix in advanced mode.
            var cloudRepair = new CloudAdvancedRepair()
            {
                FilePath = repair.Path,
                RepairId = fileId,
                FixPart = this.AdvanceRepairType == AdvanceRepairType.Office ? FixPart.Document : FixPart.Video,
                RepairMode = this.AdvanceRepairType == AdvanceRepairType.Office ? RepairMode.OfficeRepair : RepairMode.AdvancedRepair
            };
            if (this.AdvanceRepairType != AdvanceRepairType.Office)
            {
                // Video requests send the chosen repair path name as config, and the Style path
                // also sends the selected video id when one is set. AdvanceVideoRepair must be
                // assigned before any non-Office check.
                cloudRepair.RepairConfig = new HashSet<string>() { this.AdvanceVideoRepair.RepairPath.ToString() };
                if (this.AdvanceVideoRepair.RepairPath == AdvanceRepairPath.Style && !string.IsNullOrWhiteSpace(this.AdvanceVideoRepair.SelectVideoId))
                {
                    cloudRepair.RepairConfig.Add(this.AdvanceVideoRepair.SelectVideoId);
                }
            }

            var response = await cloudRepair.GetFileRepairIdTask(CancelToken.Token);
            // A missing response, or any code other than 1000, ends the check with an exception
            // carrying the service code and message, or -1 when there was no response.
            if (response == null || response.Code != 1000)
            {
                Core.LogInfo("Cloud Advanced Repair failed!");
                if (response != null)
                {
                    throw new Lib4FendaToException((int)response.Code, response.Message);
                }
                throw new Lib4FendaToException(-1, "unknown error");
            }

            // Progress goes to the list entry whose path contains the example path, so ExampleFile
            // must be set before this method runs.
            FileRepair fileRepair = RepairListObserCltn
                           .FirstOrDefault(p => p.Path.Contains(this.ExampleFile.Path));

            // get cloud advanced status
            var result = await cloudRepair.GetProgressTask(response.FileIds.First(), CancelToken.Token);
            // The retry window below is measured from this moment and is set only once, so later
            // failures count against the same 20 minutes instead of restarting it.
            this.AdvanceRepairTime = DateTime.Now;
            var asyncResult = result;
            var keepAlive = true;
            var heartBeatResult = default(FileRepairHeartBeatResponse);
            // The loop ends only at progress 100 or by an exception. Each wait uses the previous
            // reply's interval, in seconds, times 1000 milliseconds.
            while (true)
            {
                try
                {
                    Core.LogInfo($"CheckAdvancedRepairStatus, NextTimerInterval={asyncResult.NextTimerInterval * 1000}");
                    await Task.Delay(asyncResult.NextTimerInterval * 1000, CancelToken.Token);
                    // Heartbeats are sent until the first network error. After that keepAlive
                    // stays false and only progress is polled.
                    if (keepAlive)
                    {
                        heartBeatResult = await cloudRepair.GetHeartBeatTask(response.FileIds.First(), CancelToken.Token);
                        if (heartBeatResult == null || heartBeatResult.Code != Lib4FendaToFileError.Success)
                        {
                            Core.LogInfo($"case 1: Cloud Advanced Repair failed! heartBeatResult:{(heartBeatResult != null ? (int)heartBeatResult.Code : -1)}");

                            if (heartBeatResult != null && heartBeatResult.Code != Lib4FendaToFileError.Success)
                            {
                                throw new Lib4FendaToException((int)heartBeatResult.Code, heartBeatResult.Message);
                            }

                            throw new Lib4FendaToException(-1, "unknown error");
                        }
                    }
                    result = await cloudRepair.GetProgressTask(response.FileIds.First(), CancelToken.Token);
                    // A positive code or a missing reply is fatal; a code of zero or below counts
                    // as normal progress.
                    if (result == null || result.Code > 0)
                    {
                        Core.LogInfo($"case 2: Cloud Advanced Repair failed! result:{(result != null ? result.Code : -1)}");
                        if (result != null)
                        {
                            throw new Lib4FendaToException(result.Code, result.Message);
                        }
                        throw new Lib4FendaToException(-1, "unknown error");
                    }
                    else if (asyncResult.Progress == result.Progress)
                    {
                        // Unchanged progress keeps the last interval and doubles it while it is 60
                        // or less, so 5 goes to 10, 20, 40, 80 and then stays at 80. Changed
                        // progress takes the server's new interval and doubles it, so 3 becomes 6.
                        result.NextTimerInterval = asyncResult.NextTimerInterval;
                        if (result.NextTimerInterval <= 60)
                        {
                            result.NextTimerInterval *= 2;
                        }
                    }
                    else
                    {
                        result.NextTimerInterval *= 2;
                    }

                    // Progress 100 leaves the loop before the bar is updated, so the last value
                    // shown is from the previous reply.
                    if (result.Progress == 100)
                    {
                        Core.LogInfo("Cloud Advanced Repair Success!");
                        break;
                    }
                    asyncResult = result;

                    // With D as DownloadPercent, progress p shows as p × (100 − D) / 100, cut to a
                    // whole number. So p = 50 shows (100 − D) / 2, and the top D points of the bar
                    // are never reached in this loop.
                    fileRepair.UpdateAdvanceRepairProgress((int)(result.Progress * (100 - CloudFileRepair.DownloadPercent) / 100f));
                }
                catch (HttpRequestException e)
                {
                    // A network error does not end the check at once. The loop retries with the
                    // same interval until 20 minutes have passed since polling began, then
                    // rethrows.
                    keepAlive = false;
                    var timeSpan = DateTime.Now - this.AdvanceRepairTime;
                    Core.LogInfo($"case 3: Try again for Net work error! err :{e.ToString()} timeSpan:{timeSpan.TotalMinutes}");
                    if (timeSpan.TotalMinutes >= 20)
                    {
                        throw;
                    }
                }
                catch (TaskCanceledException e)
                {
                    // A cancellation whose token was actually cancelled ends the check at once.
                    // Any other cancellation is retried within the same 20-minute window.
                    if (e.CancellationToken.IsCancellationRequested)
                    {
                        throw;
                    }
                    var timeSpan = DateTime.Now - this.AdvanceRepairTime;
                    Core.LogInfo($"case 4: Try again for Net work error! err :{e.ToString()} timeSpan:{timeSpan.TotalMinutes}");

                    if (timeSpan.TotalMinutes >= 20)
                    {
                        throw;
                    }
                    continue;
                }
            }
            // Returns the list entry found by the example path, not the object that was passed in.
            return fileRepair;
        }

        /// <summary>
        /// 下一步操作
        /// </summary>
        private async void GoNextPage()
        {
            // The licence state is stored on Core before either branch runs.
            this.Core.EnterBuyTime = LicenseVM.GetLicenseState();
            //无试用或者过期的用户直接弹出购买弹窗
            if (LicenseVM.LicenseInfo.LicenseType >= LicenseType.Office && (LicenseVM.IsTrial || LicenseVM.IsExpired))
            {
                // Licences of Office level or higher that are trial or expired see the buy popup,
                // which is given GoNextPageView as its callback. All others go to the next view at
                // once.
                PopupCommon.PopupViewCommon.PopupBuyView(GoNextPageView);
            }
            else
            {
                this.GoNextPageView();
            }
        }
        /// <summary>
        /// 视图切换
        /// </summary>
        private void GoNextPageView()
        {
            //如果为视频进去高级修复，则直接进行切换
            if (this.AdvanceRepairType == AdvanceRepairType.Video && this.IsTryAdvanceRepair)
            {
                // In the video shortcut, RepairFile is repaired while it is still at File;
                // otherwise the example is. The return skips DeepRepairNext and leaves
                // MaxDeepRepairVM unchanged.
                if (RepairFile?.RepairStatus == RepairStatus.File)
                {
                    GAHelper.Instance.GAPageOperations(GAPageCategory.Advance_Recov, GAPageAction.Ads_Video, this.AdvanceRepairType == AdvanceRepairType.Video, (this.AdvanceRepairType != AdvanceRepairType.Office && this.IsTryAdvanceRepair));
                    this.Core.Repair(RepairFile);
                }
                else
                {
                    GAHelper.Instance.GAPageOperations(GAPageCategory.Advance_Recov, GAPageAction.Ads_Video, this.AdvanceRepairType == AdvanceRepairType.Video, (this.AdvanceRepairType != AdvanceRepairType.Office && this.IsTryAdvanceRepair));
                    this.Core.Repair(ExampleFile);
                }
                return;
            }
            switch (RepairType)
            {
                case RepairType.MP4:
                case RepairType.MOV:
                case RepairType.AVI:
                case RepairType.M4V:
                case RepairType.ThreeGPP:
                case RepairType.MKV:
                case RepairType.MTS:
                case RepairType.FLV:
                case RepairType.MXF:
                case RepairType.SR3:
                case RepairType.SRF:
                case RepairType.ThreeFR:
                case RepairType.Unknown:
                    // Video formats and Unknown use the skim view, which receives both files.
                    RepairVm = new SkimVideoVM() { ExampleFile = ExampleFile, RepairFile = RepairFile, FileLocationStr = CommonLib.GetString("UploadGenerate") };
                    break;
                case RepairType.DOC:
                case RepairType.DOCX:
                case RepairType.PPT:
                case RepairType.PPTX:
                case RepairType.XLS:
                case RepairType.XLSX:
                case RepairType.ONE:
                case RepairType.ONET:
                    var nextStepVm = new NextStepRepairVM();
                    // The type name, for example "PPTX", is written to both the new step and the
                    // shared SelectFile view model, and the selected path is taken from
                    // FileService.
                    nextStepVm.FileType = _VMLocator.SelectFile.FileType = RepairType.ToString();
                    _VMLocator.SelectFile.FilePath = FileService.Instance.SelectFilesPath();
                    //如果是专家模式
                    if (nextStepVm.FileType == "DOC" || nextStepVm.FileType == "DOCX" || nextStepVm.FileType == "ONE" || nextStepVm.FileType == "ONET")
                    {
                        // DOC, DOCX, ONE and ONET take the specialist view; PPT, PPTX, XLS and
                        // XLSX take the sample-file route below.
                        GAHelper.Instance.GAPageOperations(GAPageCategory.Advance_Recov, GAPageAction.Ads_Specs_Statistics, this.AdvanceRepairType == AdvanceRepairType.Video, (this.AdvanceRepairType != AdvanceRepairType.Office && this.IsTryAdvanceRepair));
                        RepairVm = new SpecialistVM { ParentVm = nextStepVm };
                    }
                    //否则使用实例文件模式
                    else
                    {
                        string ExampleName = ExampleFile == null ? null : ExampleFile.Path;
                        // GoodRepairVM is reused only when its Select for the example path yields
                        // a non-null entry that is not uploading. With no example, isUpload is
                        // false.
                        var isUpload = ExampleName == null ? false : _VMLocator.GoodRepairVM
                            .Select(ExampleName).Where(p => p != null && !p.IsUploading).FirstOrDefault() != null;
                        if (isUpload)
                        {
                            RepairVm = _VMLocator.GoodRepairVM;
                        }
                        else
                        {
                            _VMLocator.SelectFileExample.FileType = RepairType.ToString();
                            _VMLocator.SelectFileExample.FilePath = FileService.Instance.SelectFilesPath();
                            GAHelper.Instance.GAPageOperations(GAPageCategory.Advance_Recov, GAPageAction.Ads_Examples_Statistics, this.AdvanceRepairType == AdvanceRepairType.Video, (this.AdvanceRepairType != AdvanceRepairType.Office && this.IsTryAdvanceRepair));
                            RepairVm = new SelectFileExampleVM { ParentVm = nextStepVm };
                        }
                    }
                    // The chosen child is linked to the step, and the step then replaces it in
                    // RepairVm, so Core receives the parent NextStepRepairVM.
                    nextStepVm.ChildVm = RepairVm;
                    RepairVm = nextStepVm;
                    break;
                case RepairType.RawPhoto:
                case RepairType.Fresh:
                    // RawPhoto and Fresh share the photo-size view. Fresh is what LoadedPage sets
                    // when IsTryAdvanceRepair is true.
                    RepairVm = _VMLocator.SetupPhotoDimension;
                    break;
                default:
                    // Other types leave RepairVm as it was, so a view model from an earlier call
                    // is passed on again.
                    break;
            }
            // Core receives the view first, and then this object is recorded as MaxDeepRepairVM.
            Core.DeepRepairNext(RepairVm);
            Core.MaxDeepRepairVM = this;
            return;
        }

        #endregion
    }
}
