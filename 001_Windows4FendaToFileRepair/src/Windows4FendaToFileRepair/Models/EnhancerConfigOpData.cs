/*
 * Wraps a single Target string and serves as the OpData value inside EnhancerConfig. Target starts
 * null and is stored without any check.
 */
using System.Runtime.CompilerServices;

namespace Windows4FendaToFileRepair.Models
{
    public class EnhancerConfigOpData
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public EnhancerConfigOpData()
        {
        }

        public string Target
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get; [MethodImpl(MethodImplOptions.NoInlining)]
            set;
        }
    }
}
