/*
 * Base shape for enhancer entries, carrying a numeric Sid and a Type string. EnhancerConfig
 * inherits both, so code that handles EnhancerBase can read them on either.
 */
using System.Runtime.CompilerServices;

namespace Windows4FendaToFileRepair.Models
{
    public class EnhancerBase
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EnhancerBase()
        {
        }

        /// <summary>
        /// Defaults to 0 and Type to null, because the constructor sets neither.
        /// </summary>
        public int Sid
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get; [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }

        public string Type
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get; [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
    }
}
