/*
 * Holds a fixed table of video extension keys, each mapped to 1, built once in the static
 * constructor and handed out by one getter. Lookups use the default string comparer, so keys match
 * case-sensitively, unlike the case-insensitive table in VideoHelper. The getter returns the
 * shared instance, so any change a caller makes is seen by every later caller.
 */
using System.Collections.Generic;
using Windows4FendaToFileRepair;

namespace Windows4FendaToFileRepair.Helper
{
    public static class VideoDic
    {
        /// <summary>
        /// readonly fixes only the reference; the entries can still be added, removed or changed
        /// through the instance GetVideoRepairDic returns.
        /// </summary>
        private static readonly Dictionary<string, byte> videoRepairDic;

        static VideoDic()
        {
            // The initializer adds 24 keys through Add, so if two ExtensionParameters fields held
            // the same string the static constructor would throw, and every use of VideoDic would
            // then fail with TypeInitializationException.
            videoRepairDic = new Dictionary<string, byte>(EqualityComparer<string>.Default)
            {
                {
                    ExtensionParameters.Mp4,
                    1
                },
                {
                    ExtensionParameters.Mov,
                    1
                },
                {
                    ExtensionParameters.Avi,
                    1
                },
                {
                    ExtensionParameters.Mkv,
                    1
                },
                {
                    ExtensionParameters.Mpg,
                    1
                },
                {
                    ExtensionParameters.Wmv,
                    1
                },
                {
                    ExtensionParameters.Video3gp,
                    1
                },
                {
                    ExtensionParameters.Rsv,
                    1
                },
                {
                    ExtensionParameters.Mts,
                    1
                },
                {
                    ExtensionParameters.Ts,
                    1
                },
                {
                    ExtensionParameters.Dat,
                    1
                },
                {
                    ExtensionParameters.Flv,
                    1
                },
                {
                    ExtensionParameters.M4v,
                    1
                },
                {
                    ExtensionParameters.Webm,
                    1
                },
                {
                    ExtensionParameters.M2ts,
                    1
                },
                {
                    ExtensionParameters.Swf,
                    1
                },
                {
                    ExtensionParameters.Mpeg,
                    1
                },
                {
                    ExtensionParameters.Mxf,
                    1
                },
                {
                    ExtensionParameters.Rmvb,
                    1
                },
                {
                    ExtensionParameters.Insv,
                    1
                },
                {
                    ExtensionParameters.Video3g2,
                    1
                },
                {
                    ExtensionParameters.Rm,
                    1
                },
                {
                    ExtensionParameters.Klv,
                    1
                },
                {
                    ExtensionParameters.Aep,
                    1
                }
            };
        }

        public static Dictionary<string, byte> GetVideoRepairDic()
        {
            // Returns the live dictionary, not a copy, so lookups must use the exact-case
            // extension string.
            return VideoDic.videoRepairDic;
        }
    }
}
