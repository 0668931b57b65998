/*
 * Chooses the image shown for an entry in the repair history. The image is either a generated
 * thumbnail of a repaired file or a stock icon from ConstantData.Instance.IconDicSource. Convert
 * reads a FileRepair and a bool flag from the multi-binding and branches on repaired state and
 * repair type. For icons it passes the file's extension through RightIconExtMapFileName to get the
 * dictionary key. That mapping lets many extensions share one icon, so the dictionary needs a key
 * for every value the method can return.
 */
using Windows4FendaToFileRepair.ViewModels;
using System;
using System.Globalization;
using System.Windows.Data;
using Windows4FendaToFileRepair.Models;
using Windows4FendaToFileRepair.Helper;
using Windows4FendaToFileRepair.Controls;

namespace Windows4FendaToFileRepair.Converters
{
    public class HistoryRepairThumbConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // If the first value is not a FileRepair, including when it is null, the converter
            // returns null and no image is shown.
            FileRepair existValue = values[0] as FileRepair;
            if (existValue == null)
            {
                return null;
            }
            else if (!existValue.RepairedState)
            {
                // Unrepaired entries never get a thumbnail. No repair type means no image,
                // Character repair uses one shared icon, and any other type falls back to the
                // extension icon.
                if (existValue.RepairType == RepairType.None)
                {
                    return null;
                }
                else if (existValue.RepairType == RepairType.Character)
                {
                    return ConstantData.Instance.IconDicSource["Character_Thumb_normal_Icon"];
                }
                else
                {
                    return ConstantData.Instance.IconDicSource[RightIconExtMapFileName(existValue.FileExtensionInfo)];
                }

            }
            else
            {
                // A real thumbnail is built only when the repaired file has thumbnail data and the
                // second binding value is true. The second value must be a boxed bool or the cast
                // throws.
                if (existValue.ThumbData != null && (bool)values[1])
                {
                    return ThumbnailTool.ThumbnailProvider(existValue, existValue.ThumbData);
                }
                else
                {
                    // Without thumbnail data, or with the flag false, a repaired entry shows the
                    // same extension icon as an unrepaired one.
                    return ConstantData.Instance.IconDicSource[RightIconExtMapFileName(existValue.FileExtensionInfo)];
                }
            }

        }

        /// <summary>
        /// Turns a file extension into an icon key for IconDicSource; fileExt must not be null. The
        /// string switch is ordinal and case-sensitive, so "heic" maps to "jpg" while "HEIC" misses
        /// every case and is returned unchanged.
        /// </summary>
        private static string RightIconExtMapFileName(Helper.FileExtension fileExt)
        {

            {
                // A null or empty extension returns an empty key without reaching the switch.
                if (string.IsNullOrEmpty(fileExt.Extension))
                {
                    return "";
                }
                string fileMapIconName;

                fileMapIconName = fileExt.Extension;

                switch (fileMapIconName)
                {
                    // Some extensions are folded onto another extension's icon; for example "java"
                    // becomes "jar", "thumb" becomes "mp4" and "heic" becomes "jpg".
                    case "java":
                        return "jar";
                    // These extensions return the extension itself, as does the long group below.
                    // The fall-through after the switch gives the same result for extensions that
                    // are not listed.
                    case "txt":
                    case "html":
                    case "svg":
                    case "ai":
                    case "php":
                    case "cs":
                    case "dat":
                        return fileExt.Extension;
                    case "thumb":
                        return "mp4";
                    case "heic":
                        return "jpg";
                    case "sib":
                    case "ind":
                    case "skp":
                    case "iwa":
                    case "numbers-tef":
                    case "bmml":
                    case "ahn":
                    case "ahm":
                    case "adm":
                    case "wmf":
                    case "wmm":
                    case "wma":
                    case "wal":
                    case "wan":
                    case "w4v":
                    case "w64":
                    case "qoi":
                    case "prjpcb":
                    case "pptxm":
                    case "png":
                    case "3gp":
                    case "wfp":
                    case "wad":
                    case "3ga":
                    case "3dm":
                    case "3dp":
                    case "3mf":
                    case "3de":
                    case "3df":
                    case "3dk":
                    case "3dv":
                    case "3d":
                    case "3ds":
                    case "3dc":
                    case "3dt":
                    case "pig":
                    case "pinc":
                    case "aa3":
                    case "aac":
                    case "urz":
                    case "qcp":
                    case "qcow":
                    case "pcx":
                    case "pcd":
                    case "pcdx":
                    case "omf":
                    case "mat":
                    case "mbx":
                    case "mbw":
                    case "mdp":
                    case "mbws":
                    case "mkv":
                    case "mpg":
                    case "mpe":
                    case "m2p":
                    case "mpp":
                    case "m4a":
                    case "m2ts":
                    case "mts":
                    case "aif":
                    case "aiff":
                    case "afp":
                    case "aff":
                    case "rtf":
                    case "rtfd":
                    case "ru":
                    case "yml":
                    case "yaml":
                    case "arw":
                    case "eot":
                    case "c":
                    case "xml":
                    case "rb":
                    case "rar":
                    case "nef":
                    case "rw2":
                    case "raf":
                    case "raw":
                    case "cs1":
                    case "cs2":
                    case "cs3":
                    case "rm":
                    case "cs4":
                    case "cs5":
                    case "cs6":
                    case "cs7":
                    case "cs8":
                    case "cs9":
                    case "cs10":
                    case "py":
                    case "h":
                    case "acb":
                    case "cpp":
                    case "sh":
                    case "css":
                    case "ice":
                    case "sta":
                    case "doxt":
                    case "bib":
                    case "dicom":
                    case "dic":
                    case "dot":
                    case "tga":
                    case "contact":
                    case "fed":
                    case "lib":
                    case "msg":
                    case "l":
                    case "xmp":
                    case "k25":
                    case "fs":
                    case "erf":
                    case "abr":
                    case "dpx":
                    case "kdc":
                    case "ppm":
                    case "pic":
                    case "dfont":
                    case "ttf":
                    case "dcr":
                    case "lzfse":
                    case "r3d":
                    case "docx":
                    case "pdf":
                    case "pyc":
                    case "bik2":
                    case "bik":
                    case "md":
                    case "sds":
                    case "pst":
                    case "rmib":
                    case "groups-offsite2":
                    case "ndccloudgroup":
                        return fileExt.Extension;
                    // From here on most cases map to a differently named key. Some map to a
                    // related format's icon: "docm" to "doc", "dng" to "tiff", "orf" to "rw2".
                    // Others map to keys with a suffix or prefix, such as "sketch" to
                    // "sketchUT1697" or "gperf" to "tpGperf", and the dictionary must spell these
                    // exactly. "numbers" and "pages" map to themselves.
                    case "numbers":
                        return "numbers";
                    case "vsdx":
                        return "vsd";
                    case "p7s":
                        return "p7m";
                    case "ptx":
                        return "pds";
                    case "signature":
                        return "signatureUT1697";
                    case "sketch":
                        return "sketchUT1697";
                    case "ds2":
                        return "ds2UT1632";
                    case "docm":
                        return "doc";
                    case "dng":
                        return "tiff";
                    case "orf":
                        return "rw2";
                    case "pages":
                        return "pages";
                    case "keynote":
                        return "key";
                    case "traineddata":
                        return "traineddataUT3233";
                    case "afphtml":
                        return "tpHTML";
                    case "afpnet":
                        return "tpNET";
                    case "afpscala":
                        return "tpScala";
                    case "gperf":
                        return "tpGperf";
                }
                // Any extension not named above, such as "zip", is used as the key unchanged.
                return fileMapIconName;

            }

        }

        /// <summary>
        /// Converting back is not supported; it returns null.
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            return null;
        }    
    }
}
