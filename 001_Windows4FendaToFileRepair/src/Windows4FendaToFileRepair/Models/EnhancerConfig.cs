/*
 * Extends EnhancerBase with an OpData object, so one instance carries Sid, Type and the nested
 * data together.
 */
using System.Runtime.CompilerServices;

namespace Windows4FendaToFileRepair.Models
{
    public class EnhancerConfig : EnhancerBase
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EnhancerConfig()
        {
        }

        /// <summary>
        /// Starts null; callers must assign it before reading Target through it.
        /// </summary>
        public EnhancerConfigOpData OpData
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get; [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
    }
}
