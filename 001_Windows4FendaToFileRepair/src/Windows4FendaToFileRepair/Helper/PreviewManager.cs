using System;

namespace Windows4FendaToFileRepair.Helper
{
    /// <summary>
    /// State of the enhance preview that is open
    /// </summary>
    public static class PreviewManager
    {
        /// <summary>
        /// When the user started the enhance that the preview shows
        /// </summary>
        public static DateTime TotalStartTime { get; set; }

        /// <summary>
        /// The preview was asked for one file only
        /// </summary>
        public static bool IS_QUICK_PREVIEW { get; set; }
    }
}
