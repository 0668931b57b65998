/*
 * Remembers the starting folder for file dialogs per RepairType in a static dictionary keyed by
 * the enum member name. The static constructor seeds the dictionary with the Desktop, or the
 * Videos folder for video types, before first use. SetDialogPath overwrites an entry, and
 * GetDialogPath reads it back with an override for some types.
 */
using System;
using System.Collections.Generic;
using Windows4FendaToFileRepair.Models;

namespace Windows4FendaToFileRepair.Helper
{
    public static class SelectDialogPathHelper
    {
        /// <summary>
        /// Keyed by RepairType.ToString(), so the enum member name is the key; no locking guards
        /// access.
        /// </summary>
        private static Dictionary<string, string> DialogPath = new Dictionary<string, string>();

        static SelectDialogPathHelper()
        {
            InitDir();
        }

        //桌面
        private static string Desktop
        {
            get
            {
                // Both folder properties call Environment.GetFolderPath on every access rather
                // than caching the result.
                return Environment.GetFolderPath(Environment.SpecialFolder.Desktop);
            }
        }

        //视频默认路径
        private static string VideoPath
        {
            get
            {
                return Environment.GetFolderPath(Environment.SpecialFolder.MyVideos);
            }
        }


        /// <summary>
        /// Indexer assignment adds or replaces, so repeated calls keep only the last path for each
        /// type.
        /// </summary>
        public static void SetDialogPath(RepairType repairType, string path)
        {
            try
            {
                DialogPath[repairType.ToString()] = path;     //将指定文件路径添加到Dictionary中
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// When a type has no entry, TryGetValue resets path to null, so null is returned rather
        /// than string.Empty. For VideoRepair and EpubRepair the stored value is ignored in favor
        /// of the Videos folder: after SetDialogPath(VideoRepair, folder X), the result is still
        /// the Videos folder.
        /// </summary>
        public static string GetDialogPath(RepairType repairType)
        {
            string path = string.Empty;
            bool isExit = DialogPath.TryGetValue(repairType.ToString(), out path);       //根据指定的RepairType返回对应的文件Path
            if (isExit)
            {
                switch (repairType)
                {
                    case RepairType.None:
                        break;
                    case RepairType.AudioRepair:
                        break;
                    case RepairType.VideoRepair:
                        path = VideoPath;     //视频特殊处理设置为默认视频路径
                        break;
                    case RepairType.PhotoRepair:
                        break;
                    case RepairType.WordRepair:
                        break;
                    case RepairType.ExcelRepair:
                        break;
                    case RepairType.DemoAudioRepair:
                        break;
                    case RepairType.DemoVideoRepair:
                        break;
                    case RepairType.DemoPhotoRepair:
                        break;
                    case RepairType.DemoWordRepair:
                        break;
                    case RepairType.DemoExcelRepair:
                        break;
                    case RepairType.EpubRepair:
                        path = VideoPath;     //视频特殊处理设置为默认视频路径
                        break;
                    default:
                        break;
                }
            }
            return path;
        }

        /// <summary>
        /// Add throws on a duplicate key, so each type may appear only once. DemoVideoRepair starts
        /// at Videos but, unlike VideoRepair, keeps whatever path is set later.
        /// </summary>
        private static void InitDir()
        {
            //初始化文件拖出目录及视频目录
            DialogPath.Add(RepairType.AudioRepair.ToString(), Desktop);
            DialogPath.Add(RepairType.VideoRepair.ToString(), VideoPath);
            DialogPath.Add(RepairType.PhotoRepair.ToString(), Desktop);
            DialogPath.Add(RepairType.WordRepair.ToString(), Desktop);
            DialogPath.Add(RepairType.ExcelRepair.ToString(), Desktop);
            DialogPath.Add(RepairType.DemoAudioRepair.ToString(), Desktop);
            DialogPath.Add(RepairType.DemoVideoRepair.ToString(), VideoPath);
            DialogPath.Add(RepairType.DemoPhotoRepair.ToString(), Desktop);
            DialogPath.Add(RepairType.DemoWordRepair.ToString(), Desktop);
            DialogPath.Add(RepairType.DemoExcelRepair.ToString(), Desktop);
            DialogPath.Add(RepairType.EpubRepair.ToString(), Desktop);
        }
    }
}
