using System;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using Windows4FendaToFileRepair.Models;

namespace Windows4FendaToFileRepair.Helper
{
    public static class MainAssemblyHelper
    {
        public static readonly string Title = string.Empty;

        public static readonly string Trademark = string.Empty;

        public static readonly string Copyright = string.Empty;

        public static readonly string Version = string.Empty;

        public static readonly string Version3 = string.Empty;

        /// <summary>
        /// The static constructor replaces this with the last write time of the entry assembly's
        /// file, which is the launched program, not this assembly.
        /// </summary>
        public static readonly DateTime ReleaseTime = DateTime.Now;

        public static readonly bool IsVALNOTRO = false;

        public static readonly bool IsMicroStore = false;

        public static readonly bool IsVALNOTRO360 = false;

        public static readonly bool UseAccountCenterEntry = false;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static MainAssemblyHelper()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            Version = assembly.GetName().Version.ToString(4);
            Version3 = assembly.GetName().Version.ToString(3);
            ReleaseTime = File.GetLastWriteTime(Assembly.GetEntryAssembly().Location);
            // There is no null guard here, so the assembly must carry an AssemblyTitleAttribute or
            // the type initializer throws.
            Title = assembly.GetCustomAttribute<AssemblyTitleAttribute>().Title;
            Trademark = assembly.GetCustomAttribute<AssemblyTrademarkAttribute>()?.Trademark ?? string.Empty;
            Copyright = assembly.GetCustomAttribute<AssemblyCopyrightAttribute>()?.Copyright ?? string.Empty;
            // Trademark cannot be null because of the fallback above. Matching ignores case, and
            // the three names differ, so at most one of these flags is true.
            IsVALNOTRO = string.Equals(Trademark, "VALNOTRO", StringComparison.OrdinalIgnoreCase);
            IsVALNOTRO360 = Trademark.Equals("VALNOTRO360", StringComparison.OrdinalIgnoreCase);
            IsMicroStore = string.Equals(Trademark, "MicroStore", StringComparison.OrdinalIgnoreCase);
            UseAccountCenterEntry = GetUseAccountCenterEntry();
        }

        /// <summary>
        /// 是否使用账户中心
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static bool GetUseAccountCenterEntry()
        {
            // Returns true, so UseAccountCenterEntry is always true.
            return true;
        }

        /// <summary>
        /// 检查SDK组件是否需要更新
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool CheckSDKUpdate(HotUpdateConfig config)
        {
            // The config is never read, so this reports true for any input, including null.
            return true; 
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Version GetTsRepairService()
        {
            return null;
        }
    }
}
