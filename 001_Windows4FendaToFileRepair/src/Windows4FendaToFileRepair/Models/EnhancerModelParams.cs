/*
 * Carries Scale and FaceRefinement, which default to 0 and false. EnhancerVideoModelParams
 * inherits both, so video entries carry these two values as well.
 */
using System.Runtime.CompilerServices;

namespace Windows4FendaToFileRepair.Models
{
    public class EnhancerModelParams
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EnhancerModelParams()
        {
        }

        /// <summary>
        /// A plain int with no range check, so zero or negative values are kept as given.
        /// </summary>
        public int Scale
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get; [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public bool FaceRefinement
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get; [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
    }
}
