using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using CYSAREX.Language;
using Windows4FendaToFileRepair.Helper;

namespace Windows4FendaToFileRepair.Models.RepairAndPreview
{
    public static class PreviewExtensions
    {
        /// <summary>
        /// A brush of a colour written as "#6382e5".
        /// </summary>
        public static SolidColorBrush ToColorBrush(this string color)
        {
            return new SolidColorBrush((Color)ColorConverter.ConvertFromString(color));
        }

        /// <summary>
        /// A resource of the application, or null.
        /// </summary>
        public static T FindThemeRes<T>(this string key) where T : class
        {
            return Application.Current?.TryFindResource(key) as T;
        }

        /// <summary>
        /// The text of the key in the current language.
        /// </summary>
        public static string FindStringRes(this string key)
        {
            return LanguageService.Instance.GetString(key);
        }

        /// <summary>
        /// The path when no file stands there, else the first free "name (n).ext" beside it.
        /// </summary>
        public static Task<string> GetNonExistsFilePath(this string path)
        {
            return Task.Run(() =>
            {
                var result = path;
                for (int i = 1; File.Exists(result); i++)
                {
                    result = Path.Combine(Path.GetDirectoryName(path), $"{Path.GetFileNameWithoutExtension(path)} ({i}){Path.GetExtension(path)}");
                }
                return result;
            });
        }

        public static T GetAwaitResult<T>(this Task<T> task)
        {
            return task.GetAwaiter().GetResult();
        }

        /// <summary>
        /// Points of a curve through the values, xStep apart, around the middle of the height,
        /// the largest value reaching amplitude away from it.
        /// </summary>
        public static Point[] ToPoints(this float[] values, double xStep, double height, double amplitude)
        {
            var max = Math.Max(values.Max(Math.Abs), float.Epsilon);
            return values.Select((v, i) => new Point(i * xStep, height * .5 - v / max * amplitude)).ToArray();
        }

        /// <summary>
        /// Writes the exception and where it came from to the program's log.
        /// </summary>
        public static void PrintStackTrace(this Exception exception, object source, bool isShow, bool isUpload)
        {
            MarvinDispatcher.DispatchMessage($"{source} {exception}", mLogType.SLogError);
        }
    }
}
