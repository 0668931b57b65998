/*
 * Holds six fixed sets of file extensions, each a Dictionary from an ExtensionParameters constant
 * to a byte, built once by the static constructor and handed out by matching getters. All six use
 * StringComparer.OrdinalIgnoreCase, so a lookup matches an extension regardless of letter case and
 * without culture rules. The getters return the shared instances themselves, not copies.
 * BitmapExtensions builds its dialog filters from the Keys alone, so the byte values matter only
 * to code that reads them. Every value is 0 except in the repair set, where most entries are 1.
 */
using System.Collections.Generic;
using System;

namespace Windows4FendaToFileRepair.Helper
{
    public static class BitmapDic
    {
        /// <summary>
        /// Seven entries, all 0, and no ExtensionParameters constant here also appears in
        /// freeImageDic, so the two sets split their extensions between them.
        /// </summary>
        private static readonly Dictionary<string, byte> sysImageDic;

        /// <summary>
        /// Eighteen entries, all 0, none shared with sysImageDic.
        /// </summary>
        private static readonly Dictionary<string, byte> freeImageDic;

        /// <summary>
        /// The largest set, with 32 entries, and the only one whose values differ: Crw, Erf, Pef
        /// and Srw map to 0 and the other 28 map to 1. A ContainsKey check treats all 32 alike, and
        /// only reading the value tells the two groups apart.
        /// </summary>
        private static readonly Dictionary<string, byte> imageRepairDic;

        /// <summary>
        /// Four entries (Png, Heic, Cr2, Bmp), all 0. GetImageEnhanceFilterFormat turns these keys
        /// into its dialog filter.
        /// </summary>
        private static readonly Dictionary<string, byte> enhanceImageDic;

        /// <summary>
        /// Eight entries, all 0. It holds Tif but not Tiff, unlike the repair set, which holds
        /// both.
        /// </summary>
        private static readonly Dictionary<string, byte> tranImageDic;

        /// <summary>
        /// The smallest set, holding only Jpg and Jpeg, both 0.
        /// </summary>
        private static readonly Dictionary<string, byte> aiImageDic;

        /// <summary>
        /// Returns the live instance. readonly guards only the field, not its contents, so an Add
        /// or Remove by any caller changes the set that every other caller and every filter builder
        /// sees afterwards.
        /// </summary>
        public static Dictionary<string, byte> GetSysImageDic()
        {
            return sysImageDic;
        }

        public static Dictionary<string, byte> GetFreeImageDic()
        {
            return freeImageDic;
        }

        /// <summary>
        /// To tell the 0 entries from the 1 entries, read the value with TryGetValue or the
        /// indexer. The indexer throws KeyNotFoundException for an extension that is not in the
        /// set.
        /// </summary>
        public static Dictionary<string, byte> GetImageRepairDic()
        {
            return imageRepairDic;
        }

        public static Dictionary<string, byte> GetEnhanceImageDic()
        {
            return enhanceImageDic;
        }

        /// <summary>
        /// GetImageTranFilterFormat calls this every time it runs, so its filter reflects whatever
        /// the set holds at that moment.
        /// </summary>
        public static Dictionary<string, byte> GetTranImageDic()
        {
            return tranImageDic;
        }

        public static Dictionary<string, byte> GetAiImageDic()
        {
            return aiImageDic;
        }

        /// <summary>
        /// The CLR runs this once, thread-safely, before the first access to any static member of
        /// the class. Every field is assigned only here, so the getters never return null once the
        /// type has loaded. If this throws, every later access to BitmapDic throws
        /// TypeInitializationException.
        /// </summary>
        static BitmapDic()
        {
            // Collection initializers call Add. Two constants that compare equal under
            // OrdinalIgnoreCase, such as ".JPG" and ".jpg", would therefore throw
            // ArgumentException here and leave the whole class unusable. Keep every set free of
            // case-only duplicates.
            sysImageDic = new Dictionary<string, byte>(StringComparer.OrdinalIgnoreCase)
            {
                {
                    ExtensionParameters.Jpg,
                    0
                },
                {
                    ExtensionParameters.Jpeg,
                    0
                },
                {
                    ExtensionParameters.Png,
                    0
                },
                {
                    ExtensionParameters.Bmp,
                    0
                },
                {
                    ExtensionParameters.Ico,
                    0
                },
                {
                    ExtensionParameters.Gif,
                    0
                },
                {
                    ExtensionParameters.Svg,
                    0
                }
            };

            freeImageDic = new Dictionary<string, byte>(StringComparer.OrdinalIgnoreCase)
            {
                {
                    ExtensionParameters.Arw,
                    0
                },
                {
                    ExtensionParameters.Cr2,
                    0
                },
                {
                    ExtensionParameters.Cr3,
                    0
                },
                {
                    ExtensionParameters.Erf,
                    0
                },
                {
                    ExtensionParameters.Nef,
                    0
                },
                {
                    ExtensionParameters.Pef,
                    0
                },
                {
                    ExtensionParameters.Orf,
                    0
                },
                {
                    ExtensionParameters.Raw,
                    0
                },
                {
                    ExtensionParameters.Srw,
                    0
                },
                {
                    ExtensionParameters.Crw,
                    0
                },
                {
                    ExtensionParameters.Raf,
                    0
                },
                {
                    ExtensionParameters.Dng,
                    0
                },
                {
                    ExtensionParameters.Mos,
                    0
                },
                {
                    ExtensionParameters.Kdc,
                    0
                },
                {
                    ExtensionParameters.Dcr,
                    0
                },
                {
                    ExtensionParameters.Webp,
                    0
                },
                {
                    ExtensionParameters.Psd,
                    0
                },
                {
                    ExtensionParameters.Tga,
                    0
                }
            };

            // Jpg and Jpeg appear as separate keys, so both constants match on lookup. When adding
            // an extension here, the chosen byte decides which of the two groups it joins for code
            // that reads the value.
            imageRepairDic = new Dictionary<string, byte>(StringComparer.OrdinalIgnoreCase)
            {
                {
                    ExtensionParameters.Jpg,
                    1
                },
                {
                    ExtensionParameters.Jpeg,
                    1
                },
                {
                    ExtensionParameters.Arw,
                    1
                },
                {
                    ExtensionParameters.Crw,
                    0
                },
                {
                    ExtensionParameters.Cr2,
                    1
                },
                {
                    ExtensionParameters.Erf,
                    0
                },
                {
                    ExtensionParameters.Nef,
                    1
                },
                {
                    ExtensionParameters.Pef,
                    0
                },
                {
                    ExtensionParameters.Orf,
                    1
                },
                {
                    ExtensionParameters.Raw,
                    1
                },
                {
                    ExtensionParameters.Raf,
                    1
                },
                {
                    ExtensionParameters.Srw,
                    0
                },
                {
                    ExtensionParameters.Svg,
                    1
                },
                {
                    ExtensionParameters.Tiff,
                    1
                },
                {
                    ExtensionParameters.Tif,
                    1
                },
                {
                    ExtensionParameters.Gif,
                    1
                },
                {
                    ExtensionParameters.Png,
                    1
                },
                {
                    ExtensionParameters.Gpr,
                    1
                },
                {
                    ExtensionParameters.Nrf,
                    1
                },
                {
                    ExtensionParameters.Sr2,
                    1
                },
                {
                    ExtensionParameters.Nrw,
                    1
                },
                {
                    ExtensionParameters.Cr3,
                    1
                },
                {
                    ExtensionParameters.Dng,
                    1
                },
                {
                    ExtensionParameters.Heic,
                    1
                },
                {
                    ExtensionParameters.Webp,
                    1
                },
                {
                    ExtensionParameters.Jfif,
                    1
                },
                {
                    ExtensionParameters.Ico,
                    1
                },
                {
                    ExtensionParameters.Bmp,
                    1
                },
                {
                    ExtensionParameters.Emf,
                    1
                },
                {
                    ExtensionParameters.Exif,
                    1
                },
                {
                    ExtensionParameters.Jxl,
                    1
                },
                {
                    ExtensionParameters.Avif,
                    1
                }
            };

            // These keys, not those of the repair set, decide what the enhance filter offers. An
            // extension supported for enhancing but missing here cannot be picked through the
            // image part of that filter.
            enhanceImageDic = new Dictionary<string, byte>(StringComparer.OrdinalIgnoreCase)
            {
                {
                    ExtensionParameters.Png,
                    0
                },
                {
                    ExtensionParameters.Heic,
                    0
                },
                {
                    ExtensionParameters.Cr2,
                    0
                },
                {
                    ExtensionParameters.Bmp,
                    0
                }
            };

            tranImageDic = new Dictionary<string, byte>(StringComparer.OrdinalIgnoreCase)
            {
                {
                    ExtensionParameters.Jpg,
                    0
                },
                {
                    ExtensionParameters.Jpeg,
                    0
                },
                {
                    ExtensionParameters.Png,
                    0
                },
                {
                    ExtensionParameters.Webp,
                    0
                },
                {
                    ExtensionParameters.Tif,
                    0
                },
                {
                    ExtensionParameters.Tga,
                    0
                },
                {
                    ExtensionParameters.Bmp,
                    0
                },
                {
                    ExtensionParameters.Jfif,
                    0
                }
            };

            // Holds two entries, so GetImageAiFilterFormat builds its image part from just these
            // keys.
            aiImageDic = new Dictionary<string, byte>(StringComparer.OrdinalIgnoreCase)
            {
                {
                    ExtensionParameters.Jpg,
                    0
                },
                {
                    ExtensionParameters.Jpeg,
                    0
                }
            };
        }
    }
}
