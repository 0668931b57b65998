/*
 * Adds saturation, frame height, frame width and a thread count to the inherited Scale and
 * FaceRefinement. Unlike those two, the added properties are spelled in lower case with
 * underscores, and any name-based mapping sees them exactly as written.
 */
using System.Runtime.CompilerServices;

namespace Windows4FendaToFileRepair.Models
{
    public class EnhancerVideoModelParams : EnhancerModelParams
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EnhancerVideoModelParams()
        {
        }

        public int saturation
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get; [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// Height and width are separate ints that default to 0, and no check ties them together or
        /// requires positive values.
        /// </summary>
        public int video_h
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get; [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public int video_w
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get; [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        /// <summary>
        /// Stored as given, so 0 or a negative count passes through unchanged.
        /// </summary>
        public int thread_num
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get; [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
    }
}
