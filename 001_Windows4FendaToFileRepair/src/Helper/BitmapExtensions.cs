/*
 * Gathers extension methods over file-path strings, WPF BitmapSource and DrawingImage values, plus
 * builders of file-dialog filter strings. The enhance, Tran and Ai filter builders read the Keys
 * of the matching BitmapDic set and pass them to ExtensionString.Filter under the label "Image
 * files". They then append an all-files entry from ExtensionString.AllFileFilter with the pattern
 * *.*. No state is kept here, so each call rebuilds its string from the current contents of the
 * shared BitmapDic sets.
 */
using System.Collections.Generic;
using System.Runtime;
using System.Runtime.ExceptionServices;
using System.Security;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Resources;
using System.Windows.Interop;
using MemoryMappedFiles = System.IO.MemoryMappedFiles;
using System.Collections.Concurrent;

namespace Windows4FendaToFileRepair.Helper
{
    /// <summary>
    /// Static class, so each method that takes a this parameter is called on a string path, a
    /// BitmapSource or a DrawingImage once this namespace is imported.
    /// </summary>
    public static class BitmapExtensions
    {
        public const int QualityLevel = 70;

        public static void TryGetValue(string key, out int value)
        {
            value = default(int);
        }

        public static bool IsSupportBitmapPreview(string fileName)
        {
            return true;
        }

        public static Dictionary<string, byte> GetImageRepairDic()
        {
            return null;
        }

        public static Dictionary<string, byte> GetImageEnhanceDic()
        {
            return null;
        }

        public static Dictionary<string, byte> GetTranImageDic()
        {
            return null;
        }

        public static Dictionary<string, byte> GetAiImageDic()
        {
            return null;
        }

        [SecurityCritical]
        [HandleProcessCorruptedStateExceptions]
        public static BitmapSource ToBitmap(this string filePath)
        {
            return null;
        }

        [SecurityCritical]
        [HandleProcessCorruptedStateExceptions]
        public static BitmapSource ToBitmap(this string filePath, string extension, int maxPixelSize, out bool hasAlpha)
        {
            hasAlpha = false;
            return null;
        }

        [SecurityCritical]
        [HandleProcessCorruptedStateExceptions]
        public static BitmapImage GetBitmapImage(this string filePath)
        {
            return null;
        }

        public static BitmapImage ToBitmap(this string filePath, int pixelWidth)
        {
            return null;
        }

        public static bool IsNormalBitmap(this string filePath)
        {
            return true;
        }

        public static bool IsSupportEnhanceImage(this string filePath)
        {
            return true;
        }

        public static Size GetImageSize(this string filePath)
        {
            return default(Size);
        }

        private static Size ReadImageSize(this string filePath) { return default(Size); }

        public static bool IsSupportSystemImage(this string filePath)
        {
            return true;
        }

        public static bool IsSystemImageExtension(this string extension)
        {
            return true;
        }

        public static bool IsSupportFreeImage(this string filePath)
        {
            return true;
        }

        public static bool IsSupportImagePreview(this string filePath)
        {
            return true;
        }

        public static string GetImageRepairFilterFormat()
        {
            return null;
        }

        public static string GetImageRepairSupportFormat()
        {
            return null;
        }

        public static string GetImageEnhanceFilterFormat()
        {
            // Worked trace: if Filter returns F and AllFileFilter returns A, the result is "F
            // A(*.*)|*.*". {2} fills both the visible label and the pattern after the '|', so the
            // all-files entry shows and uses the same *.* pattern.
            return string.Format("{0} {1}({2})|{2}", ExtensionString.Filter("Image files", BitmapDic.GetEnhanceImageDic().Keys), ExtensionString.AllFileFilter(), "*.*");
        }

        public static string GetImageEnhanceSupportFormat()
        {
            return null;
        }

        /// <summary>
        /// Uses the same layout as the enhance filter, fed by the eight Tran keys. Tiff is absent
        /// from that set, so only the Tif constant reaches this filter.
        /// </summary>
        public static string GetImageTranFilterFormat()
        {
            return string.Format("{0} {1}({2})|{2}", ExtensionString.Filter("Image files", BitmapDic.GetTranImageDic().Keys), ExtensionString.AllFileFilter(), "*.*");
        }

        /// <summary>
        /// Uses the same layout again, with only the Jpg and Jpeg keys forming the image part. The
        /// trailing *.* entry still lets the user pick a file of any other type.
        /// </summary>
        public static string GetImageAiFilterFormat()
        {
            return string.Format("{0} {1}({2})|{2}", ExtensionString.Filter("Image files", BitmapDic.GetAiImageDic().Keys), ExtensionString.AllFileFilter(), "*.*");
        }

        public static string GetImageTranSupportFormat()
        {
            return null;
        }

        public static bool IsTransparent(this string filePath)
        {
            return true;
        }

        public static bool IsJPG(this string filePath)
        {
            return true;
        }

        public static bool IsICO(this string filePath)
        {
            return true;
        }

        public static bool Save(this BitmapSource bitmap, string filePath, BitmapFormat format = BitmapFormat.Jpg)
        {
            return true;
        }

        public static bool IsNormalImage(this string filePath, out bool isInCompleteJpg)
        {
            isInCompleteJpg = false;
            return true;
        }

        public static BitmapSource ToBitmapSource(this DrawingImage source)
        {
            return null;
        }
    }
}
