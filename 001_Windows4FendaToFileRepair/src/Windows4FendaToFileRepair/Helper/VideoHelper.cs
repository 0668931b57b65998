/*
 * Supplies video helpers: a 1 to 10 estimate derived from a file size, a small per-extension code
 * lookup, and dialog filter and display strings. The extension table is built once in the static
 * constructor and shared by both dictionary getters, so repair and enhance callers see the same
 * keys and any mutation. GetVideoRepairSupportFormat reads that table, so an entry added there
 * also appears in the displayed list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.VisualBasic.CompilerServices;

namespace Windows4FendaToFileRepair.Helper
{
    public static class VideoHelper
    {
        /// <summary>
        /// The table is keyed with OrdinalIgnoreCase, so keys match regardless of letter case, and
        /// every value is 0.
        /// </summary>
        private static readonly Dictionary<string, byte> videoRepairDic;

        public static int GetAdvanceRepairTime(long fileSize)
        {
            // decimal(5, 0, 0, false, 1) is 5 scaled by 10^-1, which is 0.5.
            decimal num = new decimal(5, 0, 0, false, 1);
            decimal num2 = (decimal)fileSize;
            // The result is ceil(1 + 0.5 × fileSize / 60), then clamped: fileSize 100 gives
            // ceil(1.833) = 2, and 1200 gives 11, which is capped to 10.
            double num3 = Math.Ceiling((double)((decimal)1 + num * num2 / (decimal)60));
            // num4 uses the same expression as num3, so the swap below never fires and Max(num3,
            // num4) equals num3.
            double num4 = Math.Ceiling((double)((decimal)1 + num * num2 / (decimal)60));
            if (num4 > num3)
            {
                num4 = num3;
            }
            double num5 = Math.Min(Math.Max(num3, num4), 10.0);
            // The floor of 1 covers zero and negative sizes; for example, -600 gives -4, which is
            // raised to 1. The cast to int is exact because the value is a whole number from 1 to
            // 10.
            double num6 = Math.Max(1.0, num5);
            return (int)num6;
        }

        /// <summary>
        /// Compares case-sensitively against three ExtensionParameters strings: Gif gives 32, Mjpg
        /// and Mjpeg give 3, and any other key gives 0, so value is assigned on every path.
        /// </summary>
        public static void TryGetValue(string key, out int value)
        {
            if (Operators.CompareString(key, ExtensionParameters.Gif, TextCompare: false) == 0)
            {
                value = 32;
            }
            else if (Operators.CompareString(key, ExtensionParameters.Mjpg, TextCompare: false) == 0)
            {
                value = 3;
            }
            else
            {
                if (Operators.CompareString(key, ExtensionParameters.Mjpeg, TextCompare: false) != 0)
                {
                    value = 0;
                }
                else
                {
                    value = 3;
                }
            }
        }

        public static Dictionary<string, byte> GetVideoRepairDic()
        {
            return VideoHelper.videoRepairDic;
        }

        /// <summary>
        /// Returns the same instance as GetVideoRepairDic, so enhance and repair share one key set.
        /// </summary>
        public static Dictionary<string, byte> GetVideoEnhanceDic()
        {
            return VideoHelper.videoRepairDic;
        }

        public static string GetVideoRepairFilterFormat()
        {
            // Builds a single dialog filter pair: the description "VideoFilter AllFileFilter(*.*)"
            // and the pattern "*.*", so the dialog lists all files rather than only the table's
            // extensions.
            return string.Format("{0} {1}({2})|{2}", new object[]
            {
                ExtensionString.VideoFilter(),
                ExtensionString.AllFileFilter(),
                "*.*"
            });
        }

        public static string GetVideoRepairSupportFormat()
        {
            // Prefixes each key with a dot and joins the results with ", ", so keys a and b give
            // ".a, .b". Order follows dictionary enumeration, and an empty table gives an empty
            // string.
            List<string> list = VideoHelper.GetVideoRepairDic().Keys.Select((string item) => "." + item).ToList<string>();
            return string.Join(", ", list);
        }

        public static string GetVideoEnhanceFilterFormat()
        {
            // Produces the same string as GetVideoRepairFilterFormat.
            return string.Format("{0} {1}({2})|{2}", new object[]
            {
                ExtensionString.VideoFilter(),
                ExtensionString.AllFileFilter(),
                "*.*"
            });
        }

        static VideoHelper()
        {
            // Adds 35 keys through Add under OrdinalIgnoreCase, so two ExtensionParameters values
            // that differ only in case would collide and make the type initializer throw.
            videoRepairDic = new Dictionary<string, byte>(StringComparer.OrdinalIgnoreCase)
            {
                {
                    ExtensionParameters.Mp4,
                    0
                },
                {
                    ExtensionParameters.Mov,
                    0
                },
                {
                    ExtensionParameters.Avi,
                    0
                },
                {
                    ExtensionParameters.Mkv,
                    0
                },
                {
                    ExtensionParameters.Ts,
                    0
                },
                {
                    ExtensionParameters.Mts,
                    0
                },
                {
                    ExtensionParameters.Video3gp,
                    0
                },
                {
                    ExtensionParameters.Dat,
                    0
                },
                {
                    ExtensionParameters.Ragged,
                    0
                },
                {
                    ExtensionParameters.Mpg,
                    0
                },
                {
                    ExtensionParameters.Mpeg,
                    0
                },
                {
                    ExtensionParameters.M2ts,
                    0
                },
                {
                    ExtensionParameters.M4v,
                    0
                },
                {
                    ExtensionParameters.Flv,
                    0
                },
                {
                    ExtensionParameters.AppleQT,
                    0
                },
                {
                    ExtensionParameters.YouTube,
                    0
                },
                {
                    ExtensionParameters.Vob,
                    0
                },
                {
                    ExtensionParameters.Aep,
                    0
                },
                {
                    ExtensionParameters.Ogg,
                    0
                },
                {
                    ExtensionParameters.Ogv,
                    0
                },
                {
                    ExtensionParameters.Wmv,
                    0
                },
                {
                    ExtensionParameters.Asf,
                    0
                },
                {
                    ExtensionParameters.Webm,
                    0
                },
                {
                    ExtensionParameters.Rm,
                    0
                },
                {
                    ExtensionParameters.Rmvb,
                    0
                },
                {
                    ExtensionParameters.Rv,
                    0
                },
                {
                    ExtensionParameters.Mxf,
                    0
                },
                {
                    ExtensionParameters.Swf,
                    0
                },
                {
                    ExtensionParameters.Insv,
                    0
                },
                {
                    ExtensionParameters.Insp,
                    0
                },
                {
                    ExtensionParameters.HTML5,
                    0
                },
                {
                    ExtensionParameters.Flash,
                    0
                },
                {
                    ExtensionParameters.ANY,
                    0
                },
                {
                    ExtensionParameters.MOD,
                    0
                },
                {
                    ExtensionParameters.TOD,
                    0
                }
            };
        }
    }
}
