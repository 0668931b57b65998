/*
 * Holds one set of collection and repair settings as plain get/set properties, with no logic of
 * its own. The settings are a language map, a channel map and a version string. Image, video,
 * document and audio settings each come as a switch pair, a format map and a size range, and
 * images alone add an accumulative value. Callers fill and read the properties directly, and
 * nothing enforces any order of calls.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Windows4FendaToFileRepair.Models
{
    public class DataCollectConfig
    {
        /// <summary>
        /// The constructor assigns nothing, so every int and double starts at 0, CollectVersion
        /// starts null and all five dictionaries start null.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DataCollectConfig()
        {
        }

        /// <summary>
        /// Only this class can replace the dictionary, because the setter is private. Outside code
        /// can still add, change or remove entries through the getter, and must check for null
        /// first.
        /// </summary>
        public Dictionary<string, byte> Language
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get; [MethodImpl(MethodImplOptions.NoInlining)]
            private set;
        }

        /// <summary>
        /// A plain string with no format check, so any value, including null, is kept as given.
        /// </summary>
        public string CollectVersion
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get; [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public Dictionary<string, byte> CollectChannel
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get; [MethodImpl(MethodImplOptions.NoInlining)]
            private set;
        }

        /// <summary>
        /// Stored as an int rather than a bool, so the class accepts any integer and gives no
        /// meaning to particular values.
        /// </summary>
        public int ImgRepairSwitch
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get; [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public int ImgAdvancedRepairSwitch
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get; [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// Keyed by string with a byte per entry; like the other maps it is read-only from outside
        /// and null until something that can reach the private setter fills it.
        /// </summary>
        public Dictionary<string, byte> ImgRepairFormat
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get; [MethodImpl(MethodImplOptions.NoInlining)]
            private set;
        }

        /// <summary>
        /// The Min and Max pair is stored exactly as given, and the class does not check that the
        /// minimum stays at or below the maximum.
        /// </summary>
        public double ImgRepairMin
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get; [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public double ImgRepairMax
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get; [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// The image group alone carries this extra value; the video, document and audio groups
        /// have no counterpart.
        /// </summary>
        public double ImgRepairAccumulative
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get; [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// The video group has the same shape as the image group, without the accumulative value: a
        /// switch pair, a format map and a min/max pair.
        /// </summary>
        public int VideoRepairSwitch
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get; [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public int VideoAdvancedRepairSwitch
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get; [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public Dictionary<string, byte> VideoRepairFormat
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get; [MethodImpl(MethodImplOptions.NoInlining)]
            private set;
        }

        public double VideoRepairMin
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get; [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public double VideoRepairMax
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get; [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// The document group follows the same switch, advanced switch, format map and min/max
        /// layout as video.
        /// </summary>
        public int DocRepairSwitch
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get; [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public int DocAdvancedRepairSwitch
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get; [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public Dictionary<string, byte> DocRepairFormat
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get; [MethodImpl(MethodImplOptions.NoInlining)]
            private set;
        }

        public double DocRepairMin
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get; [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public double DocRepairMax
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get; [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// The audio group repeats that layout, and all four groups keep their values separately,
        /// with none of them shared.
        /// </summary>
        public int AudioRepairSwitch
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get; [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public int AudioAdvancedRepairSwitch
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get; [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public Dictionary<string, byte> AudioRepairFormat
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get; [MethodImpl(MethodImplOptions.NoInlining)]
            private set;
        }

        public double AudioRepairMin
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get; [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public double AudioRepairMax
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get; [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
    }
}
