/*
 * Holds one global path setting that any code can read or assign.
 */
namespace CYSAREX.Media
{
    public static class MediaSetting
    {
        /// <summary>
        /// Stays null until a caller assigns it.
        /// </summary>
        public static string LAVFilterPath { get; set; }
    }
}
